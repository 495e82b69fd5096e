/*
 * Holds the settings of one variable reference in a PXParameterRequest pattern instance and
 * converts them to and from a generic PatternInstanceElement of type "VariableReference". Each
 * scalar setting has a paired flag that says whether it still holds its default. Public setters
 * clear that flag, and LoadFrom copies both the value and the flag from the stored attributes.
 * SaveTo writes an attribute only when its flag is clear and its value is non-null, so untouched
 * settings stay out of the stored element. Optional controlInfo and help children and a
 * documentation list are loaded, saved and cloned along with the scalars, and GetElement walks a
 * path of child segments down into them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Wraps one VariableReference node. Its state is the value and default-flag field pairs below,
	/// while Parent and InternalPath tie it to its place in the document tree.
	/// </summary>
	[TypeDescriptionProvider(typeof(Genexus.GxTypeDescriptionProvider))]
	public class VariableReferenceElement : IPXParameterRequestInstanceElement
	{
        #region Fields

        // PatternInstanceElement data
		protected string m_ElementName;

		// VariableReferenceElement data
		private string m_Name;
		/// <summary>
		/// Each m_IsXDefault flag pairs with the field above it. True means the value came from
		/// Initialize or from a stored default, and SaveTo must not write it.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_DescriptionType;
		private bool m_IsDescriptionTypeDefault;
		private bool m_Visible;
		private bool m_IsVisibleDefault;
		private bool m_ReadOnly;
		private bool m_IsReadOnlyDefault;
		private int m_Extend;
		private bool m_IsExtendDefault;
		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;
		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;
		/// <summary>
		/// Optional children: null means absent, and SaveTo then adds no child element.
		/// Documentation, unlike these, is created by Initialize, has no setter, and so is never
		/// null after construction.
		/// </summary>
		private ControlInfoElement m_ControlInfo;
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;

		// Children data
		private IPXParameterRequestInstanceElement m_Parent;
        private string m_InternalPath;

        #endregion

        #region Constructors

        public VariableReferenceElement()
        {
            Initialize();
        }

		/// <summary>
		/// Assigns through the Name property after Initialize, so the name counts as explicitly set
		/// and SaveTo stores it whenever it is non-null.
		/// </summary>
		public VariableReferenceElement(string name)
		{
			Initialize();
			Name = name;
		}

        #endregion

		/// <summary>
		/// Resets every scalar to its starting value and marks each one as default. It also clears
		/// ControlInfo and Help and replaces Documentation with a new empty list, dropping earlier
		/// content. Parent and InternalPath are left unchanged.
		/// </summary>
		public void Initialize()
		{
			// Initialize PatternInstanceElement data
			m_ElementName = "<Unknown>";

			// Initialize VariableReferenceElement data
			m_Name = null;
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_DescriptionType = "Constant";
			m_IsDescriptionTypeDefault = true;
			m_Visible = true;
			m_IsVisibleDefault = true;
			m_ReadOnly = false;
			m_IsReadOnlyDefault = true;
			m_Extend = 0;
			m_IsExtendDefault = true;
			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;
			m_ControlInfo = null;
			m_Help = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

        #region Properties

        /// <summary>
        /// Delegates up the tree, so Parent must be set first; with a null Parent this throws
        /// NullReferenceException.
        /// </summary>
        public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public IPXParameterRequestInstanceElement Parent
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

		///////////////////////////////////////////////////////////////////
		// Property: Name
		///////////////////////////////////////////////////////////////////
		public string Name
		{
			get { return m_Name; }
			// Any assignment, even of the same value, marks the name as explicitly set; the other
			// scalar properties below follow the same rule.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: Description
		///////////////////////////////////////////////////////////////////
		public string Description
		{
			get { return m_Description; }
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: DescriptionType
		///////////////////////////////////////////////////////////////////
		public string DescriptionType
		{
			get { return m_DescriptionType; }
			set
			{
				m_DescriptionType = value;
				m_IsDescriptionTypeDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: Visible
		///////////////////////////////////////////////////////////////////
		public bool Visible
		{
			get { return m_Visible; }
			set
			{
				m_Visible = value;
				m_IsVisibleDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: ReadOnly
		///////////////////////////////////////////////////////////////////
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				m_ReadOnly = value;
				m_IsReadOnlyDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: Extend
		///////////////////////////////////////////////////////////////////
		public int Extend
		{
			get { return m_Extend; }
			set
			{
				m_Extend = value;
				m_IsExtendDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: DescriptionPosition
		///////////////////////////////////////////////////////////////////
		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set
			{
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Property: ThemeClass
		///////////////////////////////////////////////////////////////////
		public string ThemeClass
		{
			get { return m_ThemeClass; }
			set
			{
				m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
		}

		public ControlInfoElement ControlInfo
		{
			get { return m_ControlInfo; }
			// Requires a non-null value, because the new child's Parent is pointed at this element
			// right away; the Help setter does the same.
			set
			{
				m_ControlInfo = value;
				m_ControlInfo.Parent = this;
			}
		}

		public HelpElement Help
		{
			get { return m_Help; }
			set
			{
				m_Help = value;
				m_Help.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Appends a new, empty documentation content entry and returns it for the caller to fill
		/// in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}
        
        // This property is set and returned by the methods LoadFrom and SaveTo
        // and it's global for the whole document
		public string InternalPath
		{
			get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
		}

        #endregion

        #region LoadFrom and SaveTo methods

        /// <summary>
        /// InternalPath is copied before the type check, and Initialize then clears prior state. As
        /// a result, loading into a reused instance keeps no old children or documentation. Throws
        /// PatternInstanceException when the element is not of type VariableReference.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }

			// Get the path from the Pattern Instance
			InternalPath = element.InternalPath;

			if (element.Type != "VariableReference")
			{ throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "VariableReference")); }

			Initialize();
			m_ElementName = element.Name;
			// Values and default flags come straight from the attribute store. The flags later
			// decide whether SaveTo writes each attribute back, so a loaded, unchanged default is
			// again left unwritten on save.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_DescriptionType = element.Attributes.GetPropertyValue<string>("descriptionType");
			m_IsDescriptionTypeDefault = element.Attributes.IsPropertyDefault("descriptionType");
			m_Visible = element.Attributes.GetPropertyValue<bool>("visible");
			m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");
			m_ReadOnly = element.Attributes.GetPropertyValue<bool>("readOnly");
			m_IsReadOnlyDefault = element.Attributes.IsPropertyDefault("readOnly");
			m_Extend = element.Attributes.GetPropertyValue<int>("extend");
			m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

			// Children are matched by name, and unknown names are skipped. A second controlInfo or
			// help child replaces the first through its property setter.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "controlInfo":
					{
						ControlInfoElement controlInfo = new ControlInfoElement();
						controlInfo.LoadFrom(child);
						ControlInfo = controlInfo;
						break;
					}
					case "help":
					{
						HelpElement help = new HelpElement();
						help.LoadFrom(child);
						Help = help;
						break;
					}
					case "documentation":
					{
						// Each grandchild becomes a content entry, appended in stored order to the
						// list that Initialize just created.
						foreach (PatternInstanceElement grandchild in child.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(grandchild);
							Documentation.Add(documentationContent);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the target with element.Initialize before writing. The
		/// PatternInstanceElementIsSerializing attribute is set silently before the writes and
		/// reset silently at the end.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "VariableReference")
			{ throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "VariableReference")); }

			element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Example: after new VariableReferenceElement("X") only name = "X" is stored. Visible
			// true and Extend 0 stay unwritten because their flags are still true, and a
			// Description set to null is skipped despite its cleared flag.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "descriptionType", m_DescriptionType, m_IsDescriptionTypeDefault);
			SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);
			SaveAttribute(element, "readOnly", m_ReadOnly, m_IsReadOnlyDefault);
			SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			if (m_ControlInfo != null)
			{
				PatternInstanceElement controlInfo = element.Children.AddNewElement("controlInfo");
				m_ControlInfo.SaveTo(controlInfo);
			}
			if (m_Help != null)
			{
				PatternInstanceElement help = element.Children.AddNewElement("help");
				m_Help.SaveTo(help);
			}
			if (m_Documentation != null)
			{
				// The documentation child is created only when there is content. The loop below
				// looks it up by name and never runs for zero entries, so no empty documentation
				// node is written.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					PatternInstanceElement grandchild = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(grandchild);
				}
			}

			// Save the curren path in to the Pattern Instance for later use
			InternalPath =  element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// The value arrives as object, so bool and int settings are boxed and never null; only
		/// string settings can be skipped for being null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Public methods
		///////////////////////////////////////////////////////////////////
		public VariableReferenceElement Clone()
		{
			// The clone starts from Initialize and receives every scalar through its setter. All
			// its default flags therefore end up false, and its SaveTo writes every non-null
			// scalar, including ones that were default here. ElementName, Parent and InternalPath
			// are not copied.
			VariableReferenceElement clone = new VariableReferenceElement();
			clone.Name = this.Name;
			clone.Description = this.Description;
			clone.DescriptionType = this.DescriptionType;
			clone.Visible = this.Visible;
			clone.ReadOnly = this.ReadOnly;
			clone.Extend = this.Extend;
			clone.DescriptionPosition = this.DescriptionPosition;
			clone.ThemeClass = this.ThemeClass;
			if (this.ControlInfo != null)
			{
				// Children and documentation entries are copied through their own Clone methods.
				// The ControlInfo and Help setters make the clone the Parent of the copied
				// children.
				clone.ControlInfo = this.ControlInfo.Clone();
			}
			if (this.Help != null)
			{
				clone.Help = this.Help.Clone();
			}
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				clone.Documentation.Add(documentationContent.Clone());
			}
			return clone;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		/// <summary>
		/// Resolves a list of path segments and consumes it as it goes: each level parses and
		/// removes its first entry, so the caller's list is shortened. An empty path returns this
		/// element. A missing child or an out-of-range index returns null, while an unknown segment
		/// type throws PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string type;
			int index;
			// The parsed index is ignored for controlInfo and help, because this element holds at
			// most one of each.
			PXParameterRequestInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);
			switch (type)
			{
				case "controlInfo":
				{
					if (this.ControlInfo != null)
					{
						return this.ControlInfo.GetElement(path);
					}
					break;
				}
				case "help":
				{
					if (this.Help != null)
					{
						return this.Help.GetElement(path);
					}
					break;
				}
				case "documentation":
				{
					// A path that ends at documentation returns the list itself rather than an
					// entry. For a documentation segment followed by content with index 1, both
					// segments are removed and Documentation[1] resolves the rest.
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					string documentationType;
					int documentationIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out documentationType, out documentationIndex);
					// Only content entries live under documentation, so any other segment type
					// throws instead of returning null.
					if (documentationType != "content")
					{ throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", type + "/" + documentationType, this.GetType())); }
					path.RemoveAt(0);
					if (this.Documentation != null && documentationIndex >= 0 && documentationIndex < this.Documentation.Count)
					{
						return this.Documentation[documentationIndex].GetElement(path);
					}
					break;
				}
				default:
				{ throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", type, this.GetType())); }
			}
			return null;
		}

        public override string ToString()
        {
            // Formats Name with the current culture; a null Name yields an empty string.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Name);
        }

        /// <summary>
        /// Allowed values for DescriptionPosition. Default equals the starting value set in
        /// Initialize, just as DescriptionTypeValue.Constant below matches the starting
        /// DescriptionType.
        /// </summary>
        public static class DescriptionPositionValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Top = "Top";
        }
        
        public static class DescriptionTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }
	}
}
