/*
 * Holds the settings of one transaction attribute inside a PXWorkWith pattern instance and moves
 * them to and from a PatternInstanceElement. Each setting is kept as a value plus a flag that
 * stays true while the value is still the default; every public setter clears that flag.
 * Initialize resets all values and flags, LoadFrom calls it and then overlays the stored
 * attributes and child nodes, and SaveTo writes back only the settings whose flag is cleared and
 * whose value is non-null. Name and Domain are kept as KBObjectReference values and resolved
 * lazily through Instance.Model, which walks the Parent chain, so lookups need a parent to be set.
 * GetElement resolves a path of child segments down to this element, its children or their
 * descendants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using Artech.Common.Properties;
using Artech.Common.Framework.Commands;
using Artech.Common.Framework;
using Artech.Common.Collections;

using Artech.Common.Helpers;

using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;

using Artech.Architecture.Common.Objects;

using Artech.Architecture.Common.Services;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.BL.Framework.Services;


namespace SyriVia.Patterns.PXWorkWith
{
	// TransactionAttribute
	public class TransactionAttributeElement : IPXWorkWithInstanceElement
	{
		// Properties
		protected string m_ElementName;

		/// <summary>
		/// The attribute is held twice, as a resolved object and as a reference; LoadFrom fills
		/// only the reference, and the Name getter turns it into the object on first read.
		/// </summary>
		private Artech.Genexus.Common.Objects.Attribute m_Name;
		private KBObjectReference m_NameReference;
		/// <summary>
		/// Each m_Is...Default flag pairs with the field above it: true means the value came from
		/// Initialize or was reported as default on load, and SaveTo then writes nothing for it.
		/// </summary>
		private bool m_IsNameDefault;

		private string m_Description;
		private bool m_IsDescriptionDefault;

		private bool m_ReadOnly;
		private bool m_IsReadOnlyDefault;

		private bool m_Visible;
		private bool m_IsVisibleDefault;

		private string m_InvisibleProgrammingStyle;
		private bool m_IsInvisibleProgrammingStyleDefault;

		private string m_Format;
		private bool m_IsFormatDefault;

		private bool m_IsPassword;
		private bool m_IsIsPasswordDefault;

		private bool m_EnableHistory;
		private bool m_IsEnableHistoryDefault;

		private string m_Width;
		private bool m_IsWidthDefault;

		private string m_Height;
		private bool m_IsHeightDefault;

		private int m_Extend;
		private bool m_IsExtendDefault;

		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;

		private string m_Picture;
		private bool m_IsPictureDefault;

		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;

		private string m_AttributeCellThemeClass;
		private bool m_IsAttributeCellThemeClassDefault;

		private string m_LabelThemeClass;
		private bool m_IsLabelThemeClassDefault;

		private string m_LabelCellThemeClass;
		private bool m_IsLabelCellThemeClassDefault;

		private string m_Default;
		private bool m_IsDefaultDefault;

		private bool m_AllValue;
		private bool m_IsAllValueDefault;

		/// <summary>
		/// Domain follows the same split between a cached object and a reference as Name, with lazy
		/// resolution in its getter.
		/// </summary>
		private Artech.Genexus.Common.Objects.Domain m_Domain;
		private KBObjectReference m_DomainReference;
		private bool m_IsDomainDefault;

		/// <summary>
		/// ControlInfo and Prompt are optional children: null after Initialize, and written by
		/// SaveTo only when they have been assigned or loaded.
		/// </summary>
		private ControlInfoElement m_ControlInfo;

		private PromptRuleElement m_Prompt;

		/// <summary>
		/// Help and Documentation, unlike the two optional children, always exist after Initialize,
		/// though they may be empty.
		/// </summary>
		private HelpElement m_Help;

		private DocumentationElement m_Documentation;

		// Members
		private IPXWorkWithInstanceElement m_Parent;

		// " This method sets all properties to the default values. "
		public void Initialize()
		{
			// Every field is reset here, and Help and Documentation are replaced by new empty
			// collections, so anything added earlier is dropped; LoadFrom relies on this to start
			// from a clean state.
			m_ElementName = "<Unknown>";

			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;

			m_Description = "";
			m_IsDescriptionDefault = true;

			m_ReadOnly = false;
			m_IsReadOnlyDefault = true;

			m_Visible = true;
			m_IsVisibleDefault = true;

			// These initial strings match InvisibleProgrammingStyleValue.GeneXus and the
			// "<default>" constants of FormatValue and DescriptionPositionValue.
			m_InvisibleProgrammingStyle = "GeneXus";
			m_IsInvisibleProgrammingStyleDefault = true;

			m_Format = "<default>";
			m_IsFormatDefault = true;

			m_IsPassword = false;
			m_IsIsPasswordDefault = true;

			m_EnableHistory = true;
			m_IsEnableHistoryDefault = true;

			m_Width = "";
			m_IsWidthDefault = true;

			m_Height = "";
			m_IsHeightDefault = true;

			m_Extend = 0;
			m_IsExtendDefault = true;

			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;

			m_Picture = "";
			m_IsPictureDefault = true;

			// The theme classes start as null rather than an empty string; because SaveAttribute
			// skips null values, a null theme class is never written even after its flag is
			// cleared.
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;

			m_AttributeCellThemeClass = null;
			m_IsAttributeCellThemeClassDefault = true;

			m_LabelThemeClass = null;
			m_IsLabelThemeClassDefault = true;

			m_LabelCellThemeClass = null;
			m_IsLabelCellThemeClassDefault = true;

			m_Default = "";
			m_IsDefaultDefault = true;

			m_AllValue = false;
			m_IsAllValueDefault = true;

			m_Domain = null;
			m_DomainReference = null;
			m_IsDomainDefault = true;

			m_ControlInfo = null;

			m_Prompt = null;

			// The element names given here, "help" and "documentation", are the same child names
			// LoadFrom matches and SaveTo creates.
			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public TransactionAttributeElement()
		{
			Initialize();
		}
		public TransactionAttributeElement(Artech.Genexus.Common.Objects.Attribute name)
		{
			Initialize();
			// Assigning through the Name setter, not the field, also stores the reference and
			// clears m_IsNameDefault, so this attribute is written by SaveTo.
			Name = name;
		}

		// Instance property
		// " Reverse reference to the PXWorkWith instance containing this element. "
		public PXWorkWithInstance Instance
		{
			// Requires Parent to be set; with no parent, reading Instance dereferences null and
			// throws.
			get	{ return this.Parent.Instance; }
		}

		// Parent property
		public IPXWorkWithInstanceElement Parent
		{
			get				{ return m_Parent;	}
			internal set	{ m_Parent = value;	}
		}
		/// <summary>
		/// The explicit interface version exposes only the getter; the setter stays internal to
		/// this assembly.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get	{	return this.Parent;	}
		}

		// ElementName property
		// " This is the name this element has in the XML. "
		// " Usually this is the tag name, but in some cases a different name must be used to avoid conflicts with other elements with the same tag. (ex: the attribute node)  "
		internal string ElementName
		{
			// Set only by LoadFrom from the loaded element's name; an element that was never
			// loaded keeps "<Unknown>".
			get	{ return m_ElementName; }
		}

		// Values
		public static class DescriptionPositionValue
		{
			/// <summary>
			/// These constants are the exact strings stored in the properties; "&lt;default&gt;" is
			/// the same value Initialize assigns.
			/// </summary>
			public const string Default = "<default>";
			public const string Left = "Left";
			public const string Top = "Top";
		}
		public static class FormatValue
		{
			public const string Default = "<default>";
			public const string Text = "Text";
			public const string HTML = "HTML";
			public const string RawHTML = "Raw HTML";
			public const string TextWithMeaningfulSpaces = "Text with meaningful spaces";
		}
		public static class InvisibleProgrammingStyleValue
		{
			public const string GeneXus = "GeneXus";
			public const string PXTools = "PXTools";
		}

		// Properties

		public Artech.Genexus.Common.Objects.Attribute Name
		{
			get
			{
				// The first read after LoadFrom resolves the reference through Instance.Model and
				// caches the result, so later reads skip the lookup; if resolution yields null,
				// the lookup repeats on every read.
				if (m_Name == null && m_NameReference != null)
					m_Name = (Artech.Genexus.Common.Objects.Attribute)m_NameReference.GetKBObject(Instance.Model);
				return m_Name;
			}
			set
			{
				m_Name = value;
				// The reference is kept in step with the object. Assigning null clears both and
				// still clears the default flag, but SaveAttribute then skips the null reference,
				// so nothing is written for it.
				if (value != null)
					m_NameReference = new KBObjectReference(value);
				else
					m_NameReference = null;
				m_IsNameDefault = false;
			}
		}

		// " Read-only property that helps making the code more clean for getting the name of the attribute. "
		public string NameName
		{
			// Reads through the Name getter, so it may trigger the lazy lookup; it returns null
			// when no attribute is set.
			get	{ return (this.Name != null ? this.Name.Name : null); }
		}

		// " This is the attribute description. "
		public string Description
		{
			get	{ return m_Description; }
			set
			{	m_Description = value;
				m_IsDescriptionDefault = false;	}
		}

		// " This allows the developer to show data but not change it. "
		public bool ReadOnly
		{
			get	{ return m_ReadOnly; }
			set
			{	m_ReadOnly = value;
				m_IsReadOnlyDefault = false;	}
		}

		// " By default all attributes will be shown to the user. "
		public bool Visible
		{
			get	{ return m_Visible; }
			set
			{	m_Visible = value;
				m_IsVisibleDefault = false;	}
		}

		// " Defines if the invisible attribute is represented with PXTools style or with GeneXus style. "
		public string InvisibleProgrammingStyle
		{
			get	{ return m_InvisibleProgrammingStyle; }
			set
			{	m_InvisibleProgrammingStyle = value;
				m_IsInvisibleProgrammingStyleDefault = false;	}
		}

		// " This defines how the data will be formatted when shown. "
		public string Format
		{
			get	{ return m_Format; }
			set
			{	m_Format = value;
				m_IsFormatDefault = false;	}
		}

		// " This defines if the user can see the characters of the value inserted in the attribute. "
		public bool IsPassword
		{
			get	{ return m_IsPassword; }
			set
			{	m_IsPassword = value;
				m_IsIsPasswordDefault = false;	}
		}

		public bool EnableHistory
		{
			get	{ return m_EnableHistory; }
			set
			{	m_EnableHistory = value;
				m_IsEnableHistoryDefault = false;	}
		}

		// " This can override the system configured attribute width. "
		public string Width
		{
			get	{ return m_Width; }
			set
			{	m_Width = value;
				m_IsWidthDefault = false;	}
		}

		// " This suggests a height for the control. "
		public string Height
		{
			get	{ return m_Height; }
			set
			{	m_Height = value;
				m_IsHeightDefault = false;	}
		}

		public int Extend
		{
			get	{ return m_Extend; }
			set
			{	m_Extend = value;
				m_IsExtendDefault = false;	}
		}

		// " You can show the description of the attribute to the left of the control (just like the regular behavior) or above it. "
		public string DescriptionPosition
		{
			get	{ return m_DescriptionPosition; }
			set
			{	m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;	}
		}

		public string Picture
		{
			get	{ return m_Picture; }
			set
			{	m_Picture = value;
				m_IsPictureDefault = false;	}
		}

		public string ThemeClass
		{
			get	{ return m_ThemeClass; }
			set
			{	m_ThemeClass = value;
				m_IsThemeClassDefault = false;	}
		}

		public string AttributeCellThemeClass
		{
			get	{ return m_AttributeCellThemeClass; }
			set
			{	m_AttributeCellThemeClass = value;
				m_IsAttributeCellThemeClassDefault = false;	}
		}

		public string LabelThemeClass
		{
			get	{ return m_LabelThemeClass; }
			set
			{	m_LabelThemeClass = value;
				m_IsLabelThemeClassDefault = false;	}
		}

		public string LabelCellThemeClass
		{
			get	{ return m_LabelCellThemeClass; }
			set
			{	m_LabelCellThemeClass = value;
				m_IsLabelCellThemeClassDefault = false;	}
		}

		public string Default
		{
			get	{ return m_Default; }
			set
			{	m_Default = value;
				m_IsDefaultDefault = false;	}
		}

		public bool AllValue
		{
			get	{ return m_AllValue; }
			set
			{	m_AllValue = value;
				m_IsAllValueDefault = false;	}
		}

		public Artech.Genexus.Common.Objects.Domain Domain
		{
			get
			{
				// Resolved lazily in the same way as Name, and it likewise needs a reachable
				// Instance when only the reference is present.
				if (m_Domain == null && m_DomainReference != null)
					m_Domain = (Artech.Genexus.Common.Objects.Domain)m_DomainReference.GetKBObject(Instance.Model);
				return m_Domain;
			}
			set
			{
				m_Domain = value;
				if (value != null)
					m_DomainReference = new KBObjectReference(value);
				else
					m_DomainReference = null;
				m_IsDomainDefault = false;
			}
		}

		// " Read-only property that helps making the code more clean for getting the name of the domain. "
		public string DomainName
		{
			get	{ return (this.Domain != null ? this.Domain.Name : null); }
		}

		// " The type and arguments of the control to edit/view the attribute. "
		public ControlInfoElement ControlInfo
		{
			get	{ return m_ControlInfo; }
			// The setter also makes this element the child's parent, so the child can reach
			// Instance through it; it expects a non-null value.
			set
			{	m_ControlInfo = value;
				m_ControlInfo.Parent = this;	}
		}

		// " This defines how the prompt will be defined in this attribute. "
		public PromptRuleElement Prompt
		{
			get	{ return m_Prompt; }
			set
			{	m_Prompt = value;
				m_Prompt.Parent = this;	}
		}

		public HelpElement Help
		{
			get	{ return m_Help; }
		}

		public DocumentationElement Documentation
		{
			get	{ return m_Documentation; }
		}

		// Methods
		public HelpParagraphElement AddHelpParagraph()
		{
			// Appends a new empty paragraph and hands it back for the caller to fill in.
			HelpParagraphElement newItem = new HelpParagraphElement();
			m_Help.Add(newItem);
			return newItem;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newItem = new DocumentationContentElement();
			m_Documentation.Add(newItem);
			return newItem;
		}

		private string m_InternalPath;
		/// <summary>
		/// Copied from the pattern element by both LoadFrom and SaveTo, so it always reflects the
		/// element last read or written.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		// LoadFrom method
		// " Loads this element from a Pattern Instance element. "
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			// Runs in a fixed order: argument check, path copy, type check, reset to defaults,
			// then overlay of the stored values and children.
			if (element == null) throw new ArgumentNullException("element");

			this.InternalPath = element.InternalPath;

			// The type is checked before Initialize runs, so a wrong element leaves the current
			// state untouched apart from InternalPath, which has already been copied.
			if (element.Type != "TransactionAttribute")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TransactionAttribute"));

			// Get default values from the "Initialize" method
			this.Initialize();

			// Get local values
			this.m_ElementName = element.Name;

			// Only the reference is read here, and m_Name stays null until the Name getter
			// resolves it. The value key is "nameReference", while the default flag is read under
			// "name".
			this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			// Each setting below overwrites the value from Initialize with what GetPropertyValue
			// returns, and takes its flag from IsPropertyDefault, so an attribute that was never
			// set keeps its flag true and SaveTo will skip it.
			this.m_Description = element.Attributes.GetPropertyValue<string>("description");
			this.m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

			this.m_ReadOnly = element.Attributes.GetPropertyValue<bool>("readOnly");
			this.m_IsReadOnlyDefault = element.Attributes.IsPropertyDefault("readOnly");

			this.m_Visible = element.Attributes.GetPropertyValue<bool>("visible");
			this.m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");

			this.m_InvisibleProgrammingStyle = element.Attributes.GetPropertyValue<string>("invisibleProgrammingStyle");
			this.m_IsInvisibleProgrammingStyleDefault = element.Attributes.IsPropertyDefault("invisibleProgrammingStyle");

			this.m_Format = element.Attributes.GetPropertyValue<string>("format");
			this.m_IsFormatDefault = element.Attributes.IsPropertyDefault("format");

			this.m_IsPassword = element.Attributes.GetPropertyValue<bool>("isPassword");
			this.m_IsIsPasswordDefault = element.Attributes.IsPropertyDefault("isPassword");

			this.m_EnableHistory = element.Attributes.GetPropertyValue<bool>("enableHistory");
			this.m_IsEnableHistoryDefault = element.Attributes.IsPropertyDefault("enableHistory");

			this.m_Width = element.Attributes.GetPropertyValue<string>("width");
			this.m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");

			this.m_Height = element.Attributes.GetPropertyValue<string>("height");
			this.m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

			this.m_Extend = element.Attributes.GetPropertyValue<int>("extend");
			this.m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");

			this.m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			this.m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");

			this.m_Picture = element.Attributes.GetPropertyValue<string>("picture");
			this.m_IsPictureDefault = element.Attributes.IsPropertyDefault("picture");

			this.m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			this.m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

			this.m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
			this.m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");

			this.m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
			this.m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");

			this.m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
			this.m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");

			this.m_Default = element.Attributes.GetPropertyValue<string>("default");
			this.m_IsDefaultDefault = element.Attributes.IsPropertyDefault("default");

			this.m_AllValue = element.Attributes.GetPropertyValue<bool>("allValue");
			this.m_IsAllValueDefault = element.Attributes.IsPropertyDefault("allValue");

			// Domain uses the same split of keys as Name: "domainReference" for the value and
			// "domain" for the flag.
			this.m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("domainReference");
			this.m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");

			// Get child elements
			foreach (var child in element.Children) {
				// Children are dispatched by name, and names not listed are ignored; if a name
				// such as controlInfo appears more than once, the last one loaded replaces the
				// earlier ones.
				switch (child.Name)
				{
					case "controlInfo":
						// Going through the property setter, rather than the field, makes this
						// element the parent of the loaded child.
						ControlInfoElement controlInfo = new ControlInfoElement();
						controlInfo.LoadFrom(child);
						this.ControlInfo = controlInfo;
						break;

					case "prompt":
						PromptRuleElement prompt = new PromptRuleElement();
						prompt.LoadFrom(child);
						this.Prompt = prompt;
						break;

					case "help":
						// Every item under "help" is loaded as a paragraph whatever its own name,
						// and appended to the collection that Initialize has just emptied.
						foreach (var item in child.Children) {
							HelpParagraphElement help = new HelpParagraphElement();
							help.LoadFrom(item);
							this.Help.Add(help);
						}
						break;

					case "documentation":
						// Documentation items are handled like help: each child becomes a content
						// element and is appended in document order.
						foreach (var item in child.Children) {
							DocumentationContentElement documentation = new DocumentationContentElement();
							documentation.LoadFrom(item);
							this.Documentation.Add(documentation);
						}
						break;

				}			}		}

		// SaveTo method
		// " Creates a Pattern Instance element. "
		// " If this element was made using the 'LoadFrom' method, the 'element' is the same object as the one in 'LoadFrom'. "
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			// Mirrors LoadFrom: argument check, type check, clearing the element, then writing
			// attributes and children.
			if (element == null) throw new ArgumentNullException("element");

			// After this check the element is cleared and a serializing flag is set silently, so
			// the model can tell the writes that follow from user edits; the flag is reset at the
			// end.
			if (element.Type != "TransactionAttribute")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TransactionAttribute"));

			// Clear the element's properties
			element.Initialize();

			// We're about to save the element, this flag allows this class to know when
			// changes to the model are not made by the user but by the Save process.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Save "Attribute" properties

			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);

			// Each call writes only when the flag is cleared and the value is non-null. For
			// example, Visible left at its initial true writes no "visible" attribute, while
			// Visible explicitly set to true writes true.
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);

			SaveAttribute(element, "readOnly", m_ReadOnly, m_IsReadOnlyDefault);

			SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);

			SaveAttribute(element, "invisibleProgrammingStyle", m_InvisibleProgrammingStyle, m_IsInvisibleProgrammingStyleDefault);

			SaveAttribute(element, "format", m_Format, m_IsFormatDefault);

			SaveAttribute(element, "isPassword", m_IsPassword, m_IsIsPasswordDefault);

			SaveAttribute(element, "enableHistory", m_EnableHistory, m_IsEnableHistoryDefault);

			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);

			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);

			SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);

			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);

			SaveAttribute(element, "picture", m_Picture, m_IsPictureDefault);

			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);

			SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);

			SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);

			SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);

			SaveAttribute(element, "default", m_Default, m_IsDefaultDefault);

			SaveAttribute(element, "allValue", m_AllValue, m_IsAllValueDefault);

			// The reference, not the resolved Domain, is what gets stored, matching the key
			// LoadFrom reads.
			SaveAttribute(element, "domainReference", m_DomainReference, m_IsDomainDefault);

			// Save children

			if (this.m_ControlInfo != null)
			{
				// New child nodes are added under the same names LoadFrom matches, so a save
				// followed by a load round-trips them.
				var child = element.Children.AddNewElement("controlInfo");
				this.m_ControlInfo.SaveTo(child);
			}

			if (this.m_Prompt != null)
			{
				var child = element.Children.AddNewElement("prompt");
				this.m_Prompt.SaveTo(child);
			}
			if (this.m_Help != null)
			{
				// The "help" node is created only when there are paragraphs; the loop below looks
				// that node up by name for each item, and with a count of zero the loop never
				// runs, so the missing node is never indexed.
				if (m_Help.Count>0) 
					element.Children.AddNewElement("help");
				
				foreach (var item in m_Help) {
					var child = element.Children["help"].Children.AddNewElement("paragraph");
					item.SaveTo(child);
				}
			}
			if (this.m_Documentation != null)
			{
				// Same guard as for help: the "documentation" node exists only when there is at
				// least one content item.
				if (m_Documentation.Count>0) 
					element.Children.AddNewElement("documentation");
				
				foreach (var item in m_Documentation) {
					var child = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(child);
				}
			}
			
			// Refreshed after writing, since the element may now sit at a different path than when
			// it was loaded.
			this.InternalPath = element.InternalPath;

			// And finally reset the flag, so the model knows that changes to it are external, made by the user.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		// Just helper method for the "SaveTo" method
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Value types arrive boxed, so the null check only ever filters out strings and
			// references, never bools or ints.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		// Clone method
		// " Creates a true-copy of the object. Ensures no aliasing problems. "
		public TransactionAttributeElement Clone()
		{
			// The copy goes through the public setters, so every property in the clone has its
			// default flag cleared. SaveTo on the clone then writes every non-null value,
			// including ones the source left at their defaults. Name and Domain are read through
			// their getters, which may need the source to reach an Instance.
			TransactionAttributeElement clone = new TransactionAttributeElement();

			clone.Name = this.Name;
			clone.Description = this.Description;
			clone.ReadOnly = this.ReadOnly;
			clone.Visible = this.Visible;
			clone.InvisibleProgrammingStyle = this.InvisibleProgrammingStyle;
			clone.Format = this.Format;
			clone.IsPassword = this.IsPassword;
			clone.EnableHistory = this.EnableHistory;
			clone.Width = this.Width;
			clone.Height = this.Height;
			clone.Extend = this.Extend;
			clone.DescriptionPosition = this.DescriptionPosition;
			clone.Picture = this.Picture;
			clone.ThemeClass = this.ThemeClass;
			clone.AttributeCellThemeClass = this.AttributeCellThemeClass;
			clone.LabelThemeClass = this.LabelThemeClass;
			clone.LabelCellThemeClass = this.LabelCellThemeClass;
			clone.Default = this.Default;
			clone.AllValue = this.AllValue;
			clone.Domain = this.Domain;

			// The optional children are copied through their own Clone methods, and the setters
			// make the clone their parent.
			if (this.ControlInfo != null)
			{
				clone.ControlInfo = this.ControlInfo.Clone();
			}

			if (this.Prompt != null)
			{
				clone.Prompt = this.Prompt.Clone();
			}

			// This is a generic collection, can't do an easy assignment
			foreach (HelpParagraphElement item in this.Help)
				clone.Help.Add(item.Clone());

			// This is a generic collection, can't do an easy assignment
			foreach (DocumentationContentElement item in this.Documentation)
				clone.Documentation.Add(item.Clone());

			return clone;
		}

		// Required by the IPXWorkWithInstanceElement interface.
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			// Satisfies the interface by returning the strongly typed copy.
			return this.Clone();
		}

		internal object GetElement(List<string> path)
		{
			// The path is consumed from the front and the caller's list is changed in place; an
			// empty path means this element itself.
			if (path.Count==0)
				return this;
			else
			{	string childName;
				int childIndex;
				// ParseChildPath splits the segment into a child name and an index; the index is
				// used only for entries inside help and documentation.
				PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
				path.RemoveAt(0);

				switch (childName)
				{
					case "controlInfo":
						// A missing optional child yields null rather than an exception.
						if (ControlInfo==null) return null;
						return ControlInfo.GetElement(path);

					case "prompt":
						if (Prompt==null) return null;
						return Prompt.GetElement(path);

					case "help":
						// "help" on its own returns the whole collection; otherwise the next
						// segment must name a paragraph. With two paragraphs, index 1 descends
						// into the second, and index 2 or a negative index returns null.
						if (path.Count==0) return Help;
						else {	string childName2;
							int childIndex2;
							PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
							if (childName2!="paragraph")
								throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName +"/"+ childName2, GetType()));
							path.RemoveAt(0);
							if (Help!=null && childIndex2 >= 0 && childIndex2 < Help.Count)
								return Help[childIndex2].GetElement(path);
							return null;	}

					case "documentation":
						if (path.Count==0) return Documentation;
						else {	string childName2;
							int childIndex2;
							PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
							if (childName2!="content")
								throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName +"/"+ childName2, GetType()));
							path.RemoveAt(0);
							if (Documentation!=null && childIndex2 >= 0 && childIndex2 < Documentation.Count)
								return Documentation[childIndex2].GetElement(path);
							return null;	}

					default:
						// Any child name other than the four handled above throws, naming the
						// segment and this type.
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
				}
			}
		}

		// ToString method
		public override string ToString()
		{
			// Returns the attribute name, which may trigger the lazy lookup; with no attribute
			// set, the null argument formats as an empty string.
			return string.Format(CultureInfo.CurrentCulture, "{0}", NameName);
		}
	}
}
