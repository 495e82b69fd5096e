/*
 * Holds the settings of one filter attribute in a work-with pattern instance and moves them to and
 * from a PatternInstanceElement of type FilterAttribute. Each setting has a value field and a flag
 * that says whether it still has its default. Initialize sets the defaults, every public setter
 * clears the matching flag, and LoadFrom reads both values and flags. SaveTo writes a setting only
 * when its flag is cleared and its value is not null. The attribute and the domain are stored as
 * KBObjectReference values and resolved lazily against the model reached through Parent, so Parent
 * must be set before those getters can resolve. Help and documentation children are owned
 * collections whose Parent is this element, and GetElement walks a path of child names down into
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Each setting is a pair of a value and a default flag; the flag, not the value, decides
	/// whether SaveTo writes the setting.
	/// </summary>
	public class FilterAttributeElement : IPXWorkWithInstanceElement
	{
		#region Properties (member variables)
		
		/// <summary>
		/// Name of the element in the instance tree, taken from the source element in LoadFrom; it
		/// stays "&lt;Unknown&gt;" for elements that were built in code.
		/// </summary>
		protected string						m_ElementName							;
		
		
		/// <summary>
		/// Cached resolved attribute; it may be null while m_NameReference is set, in which case
		/// the Name getter resolves it on first read.
		/// </summary>
		private Attribute						m_Name								;
		/// <summary>
		/// The form of the attribute that is persisted; SaveTo writes this under "nameReference"
		/// and LoadFrom reads it back, leaving m_Name null.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference     				m_NameReference							;
		/// <summary>
		/// True while the attribute was neither assigned through Name nor loaded as non-default;
		/// SaveTo then skips nameReference.
		/// </summary>
		private bool							m_IsNameDefault							;
		
		private string							m_Description							;
		private bool							m_IsDescriptionDefault					;
		
		private string							m_DescriptionType						;
		private bool							m_IsDescriptionTypeDefault				;
		
		private string							m_DescriptionPosition					;
		private bool							m_IsDescriptionPositionDefault			;
		
		private string							m_Picture								;
		private bool							m_IsPictureDefault						;
		
		private string							m_ThemeClass							;
		private bool							m_IsThemeClassDefault					;
		
		private string							m_AttributeCellThemeClass				;
		private bool							m_IsAttributeCellThemeClassDefault		;
		
		private string							m_LabelThemeClass						;
		private bool							m_IsLabelThemeClassDefault				;
		
		private string							m_LabelCellThemeClass					;
		private bool							m_IsLabelCellThemeClassDefault			;
		
		private string							m_Default								;
		private bool							m_IsDefaultDefault						;
		
		private bool							m_AllValue								;
		private bool							m_IsAllValueDefault						;
		
		private Domain							m_Domain								;
		/// <summary>
		/// Persisted form of the domain, paired with the m_Domain cache in the same way as
		/// m_NameReference and m_Name.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference     				m_DomainReference						;
		private bool							m_IsDomainDefault						;
		
		private bool							m_ReadOnly								;
		private bool							m_IsReadOnlyDefault						;
		
		private int								m_Extend								;
		private bool							m_IsExtendDefault						;
		
		private bool							m_AssignInBusinessComponent				;
		private bool							m_IsAssignInBusinessComponentDefault	;
		
		private bool							m_EnableOnDisplayMode					;
		private bool							m_IsEnableOnDisplayModeDefault			;
		
		private ControlInfoElement				m_ControlInfo							;
		private PromptRuleElement				m_Prompt								;
		private HelpElement						m_Help									;
		private DocumentationElement				m_Documentation	;
		
		/// <summary>
		/// Owning element; set by the owner through the internal setter and used by Instance to
		/// reach the model.
		/// </summary>
		private IPXWorkWithInstanceElement			m_Parent								;
		
		/// <summary>
		/// Path of this element inside the pattern instance, copied from the PatternInstanceElement
		/// on load and after save.
		/// </summary>
		private string							m_InternalPath;
		
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// All settings start at their defaults, and the Help and Documentation collections are
		/// created empty.
		/// </summary>
		public FilterAttributeElement()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Assigning Name after Initialize clears the name default flag and builds a reference, so
		/// SaveTo writes nameReference for this element.
		/// </summary>
		public FilterAttributeElement(Attribute name)
		{
			this.Initialize();
			this.Name = name;
		}
		
		#endregion
		
		#region Initialize
		
		/// <summary>
		/// Resets every setting and flag and replaces Help and Documentation with new empty
		/// collections, so any paragraphs or content already added are dropped. LoadFrom calls it
		/// before reading so that settings absent from the source keep their defaults.
		/// </summary>
		public void	Initialize()
		{
			this.m_ElementName							= "<Unknown>"							;
			
			
			this.m_Name								= null									;
			this.m_NameReference						= null		;
			this.m_IsNameDefault						= true									;
			
			this.m_Description							= ""									;
			this.m_IsDescriptionDefault					= true									;
			
			this.m_DescriptionType						= DescriptionTypeValue.Constant			;
			this.m_IsDescriptionTypeDefault				= true									;
			
			this.m_DescriptionPosition					= DescriptionPositionValue.Default		;
			this.m_IsDescriptionPositionDefault			= true									;
			
			this.m_Picture								= ""									;
			this.m_IsPictureDefault						= true									;
			
			this.m_ThemeClass							= null									;
			this.m_IsThemeClassDefault					= true									;
			
			this.m_AttributeCellThemeClass				= null									;
			this.m_IsAttributeCellThemeClassDefault		= true									;
			
			this.m_LabelThemeClass						= null									;
			this.m_IsLabelThemeClassDefault				= true									;
			
			this.m_LabelCellThemeClass					= null									;
			this.m_IsLabelCellThemeClassDefault			= true									;
			
			this.m_Default								= ""									;
			this.m_IsDefaultDefault						= true									;
			
			this.m_AllValue								= false									;
			this.m_IsAllValueDefault					= true									;
			
			this.m_Domain								= null									;
			this.m_DomainReference						= null		;
			this.m_IsDomainDefault						= true									;
			
			this.m_ReadOnly								= false									;
			this.m_IsReadOnlyDefault					= true									;
			
			this.m_Extend								= 0										;
			this.m_IsExtendDefault						= true									;
			
			this.m_AssignInBusinessComponent				= false									;
			this.m_IsAssignInBusinessComponentDefault	= true									;
			
			// EnableOnDisplayMode is the only boolean here whose default is true.
			this.m_EnableOnDisplayMode					= true									;
			this.m_IsEnableOnDisplayModeDefault			= true									;
			
			this.m_ControlInfo							= null									;
			this.m_Prompt								= null									;
			
			// The children get this element as Parent so that their own Instance lookups can walk
			// up through it.
			this.m_Help									= new HelpElement()						;
			this.m_Help.Parent							= this									;
			this.m_Help.ElementName						= "help"								;
			
			this.m_Documentation							= new DocumentationElement();
			this.m_Documentation.Parent					= this;
			this.m_Documentation.ElementName				= "documentation";
		}
		
		#endregion
		
		#region Instance
		
		/// <summary>
		/// Delegates up the Parent chain; Parent must be set, or reading this throws
		/// NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{ get {	return this.Parent.Instance; } }
		
		#endregion	
		
		#region Parent
		
		public IPXWorkWithInstanceElement Parent
		{
			get {	return this.m_Parent;	}
			internal set {	this.m_Parent = value;	}
		}
		
		/// <summary>
		/// Explicit interface member exposing the same parent read-only, since the setter is
		/// internal.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{ get { return this.Parent; } }
		
		                                 
		#endregion
		
		#region ElementName
		
		internal string ElementName
		{ get {	return this.m_ElementName; } }
		
		#endregion
		
		#region Properties

		#region Name
		
		/// <summary>
		/// Getter resolves the stored reference against the instance model only when no attribute
		/// is cached, then keeps the result. The setter stores both the object and a new reference
		/// (or null for null) and marks the setting as non-default even when null is assigned.
		/// </summary>
		public Attribute	Name
		{
			get {	
				//resolve the reference, if it is not resolved already
				if(this.m_Name == null && this.m_NameReference != null)
				{
					this.m_Name = (Attribute)this.m_NameReference.GetKBObject(this.Instance.Model);
				}
				return this.m_Name;
			}
			set {	
				this.m_Name = value;
				this.m_NameReference = value != null ? new Artech.Architecture.Common.Objects.KBObjectReference(value) : null;
				this.m_IsNameDefault = false;
			}
		}
		
		/// <summary>
		/// Null when no attribute is set or none can be resolved; reading this may trigger the lazy
		/// resolution in Name.
		/// </summary>
		public string	NameName
		{
			get {	return (this.Name != null)  ? this.Name.Name : (string)null;	}
		}
		
		#endregion	

		#region Description
		
		public string	Description
		{
			get {	return this.m_Description;	}
			set {	this.m_Description = value;	this.m_IsDescriptionDefault = false;	}
		}

		#endregion
		
		#region DescriptionType
				
		/// <summary>
		/// Allowed values for DescriptionType; Constant is the default set in Initialize.
		/// </summary>
		public static class DescriptionTypeValue
		{
			public const string	Constant	= "Constant";
			public const string	Variable	= "Variable";
		}
		
		public string DescriptionType
		{
			get { return this.m_DescriptionType; }
			set { this.m_DescriptionType = value; this.m_IsDescriptionTypeDefault = false; }
		}
		
		#endregion
				
		#region DescriptionPosition
				
		/// <summary>
		/// Allowed values for DescriptionPosition; Default is the marker string set in Initialize.
		/// </summary>
		public static class DescriptionPositionValue
		{
			public const string	Default		= "<default>";
			public const string	Left		= "Left";
			public const string	Top			= "Top";
		}
		
		public string DescriptionPosition
		{
			get { return this.m_DescriptionPosition; }
			set { this.m_DescriptionPosition = value; this.m_IsDescriptionPositionDefault = false; }
		}
		
		#endregion
				
		#region Picture
		
		public string	Picture
		{
			get {	return this.m_Picture;	}
			set {	this.m_Picture = value;	this.m_IsPictureDefault = false;	}
		}

		#endregion
		
		#region ThemeClass
		
		public string	ThemeClass
		{
			get {	return this.m_ThemeClass;	}
			set {	this.m_ThemeClass = value;	this.m_IsThemeClassDefault = false;	}
		}

		#endregion
		
		#region AttributeCellThemeClass
		
		public string	AttributeCellThemeClass
		{
			get {	return this.m_AttributeCellThemeClass;	}
			set {	this.m_AttributeCellThemeClass = value;	this.m_IsAttributeCellThemeClassDefault = false;	}
		}

		#endregion
		
		#region LabelThemeClass
		
		public string	LabelThemeClass
		{
			get {	return this.m_LabelThemeClass;	}
			set {	this.m_LabelThemeClass = value;	this.m_IsLabelThemeClassDefault = false;	}
		}

		#endregion
		
		#region LabelCellThemeClass
		
		public string	LabelCellThemeClass
		{
			get {	return this.m_LabelCellThemeClass;	}
			set {	this.m_LabelCellThemeClass = value;	this.m_IsLabelCellThemeClassDefault = false;	}
		}

		#endregion
		
		#region Default
		
		public string	Default
		{
			get {	return this.m_Default;	}
			set {	this.m_Default = value;	this.m_IsDefaultDefault = false;	}
		}

		#endregion
		
		#region AllValue
		
		public bool	AllValue
		{
			get {	return this.m_AllValue;	}
			set {	this.m_AllValue = value;	this.m_IsAllValueDefault = false;	}
		}

		#endregion
		
		#region Domain
		
		/// <summary>
		/// Works like Name: resolves m_DomainReference through Instance.Model on first read and
		/// caches it; the setter rebuilds the reference and clears the default flag.
		/// </summary>
		public Domain	Domain
		{
			get {	
				//resolve the reference, if it is not resolved already
				if(this.m_Domain == null && this.m_DomainReference != null)
				{
					this.m_Domain = (Domain)this.m_DomainReference.GetKBObject(this.Instance.Model);
				}
				return this.m_Domain;
			}
			set {	
				this.m_Domain = value;
				this.m_DomainReference = value != null ? new Artech.Architecture.Common.Objects.KBObjectReference(value) : null;
				this.m_IsDomainDefault = false;
			}
		}
		
		public string	DomainName
		{
			get {	return (this.Domain != null)  ? this.Domain.Name : (string)null;	}
		}
		
		#endregion	

		#region ReadOnly
		
		public bool	ReadOnly
		{
			get {	return this.m_ReadOnly;	}
			set {	this.m_ReadOnly = value;	this.m_IsReadOnlyDefault = false;	}
		}

		#endregion
		
		#region Extend
		
		public int	Extend
		{
			get {	return this.m_Extend;	}
			set {	this.m_Extend = value;	this.m_IsExtendDefault = false;	}
		}

		#endregion
		
		#region AssignInBusinessComponent
		
		public bool	AssignInBusinessComponent
		{
			get {	return this.m_AssignInBusinessComponent;	}
			set {	this.m_AssignInBusinessComponent = value;	this.m_IsAssignInBusinessComponentDefault = false;	}
		}

		#endregion
		
		#region EnableOnDisplayMode
		
		public bool	EnableOnDisplayMode
		{
			get {	return this.m_EnableOnDisplayMode;	}
			set {	this.m_EnableOnDisplayMode = value;	this.m_IsEnableOnDisplayModeDefault = false;	}
		}

		#endregion
		
		#region ControlInfo
		
		/// <summary>
		/// Setter assigns this element as the child's Parent, so the value must not be null. This
		/// setting has no default flag; SaveTo writes it whenever it is present.
		/// </summary>
		public ControlInfoElement	ControlInfo
		{
			get {	return this.m_ControlInfo;	}
			set {	this.m_ControlInfo = value;	this.m_ControlInfo.Parent = this;	}
		}

		#endregion
		
		#region Prompt
		
		/// <summary>
		/// Same contract as ControlInfo: the assigned prompt is reparented to this element and must
		/// not be null.
		/// </summary>
		public PromptRuleElement	Prompt
		{
			get {	return this.m_Prompt;	}
			set {	this.m_Prompt = value;	this.m_Prompt.Parent = this;	}
		}

		#endregion
		
		#region Help
		
		/// <summary>
		/// Read-only; the collection itself is replaced only by Initialize.
		/// </summary>
		public HelpElement	Help
		{ get {	return this.m_Help; } }
		
		#endregion
		
		#region Documentation
		
		public DocumentationElement Documentation
		{ get { return this.m_Documentation; } }
		
		#endregion
		
		#endregion
		
		#region Add
		#region HelpParagraph
		
		/// <summary>
		/// Creates an empty paragraph, appends it to Help and returns it so the caller can fill it
		/// in; the new item is at index Help.Count - 1.
		/// </summary>
		public HelpParagraphElement	AddHelpParagraph()
		{
			HelpParagraphElement element = new HelpParagraphElement();
			this.m_Help.Add(element);
			return element;
		}
		
		#endregion
		#region DocumentationContent
		
		/// <summary>
		/// Appends a new empty content item to Documentation and returns it for the caller to
		/// populate.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			this.m_Documentation.Add(element);
			return element;
		}
		
		#endregion
		#endregion
		#region InternalPath
		
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		#endregion
		
		#region LoadFrom

		/// <summary>
		/// Rebuilds this element from a FilterAttribute element: settings and their flags come from
		/// the attributes, while controlInfo, prompt, help and documentation come from child
		/// elements. Child names other than these four are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath			= element.InternalPath;
			
			if(element == null)
				throw new System.ArgumentNullException("element");
			
			if(element.Type != "FilterAttribute")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					              this.GetType().FullName, "FilterAttribute"));
			
			// Runs after the type check, so a rejected element leaves the current state untouched;
			// past this point all earlier settings and children are discarded.
			this.Initialize();
			
			this.m_ElementName							= element.Name;
			
			// Only the reference is loaded; m_Name stays null until the Name getter resolves it
			// through Instance.
			this.m_NameReference						= element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>(           "nameReference"							);
			// The flag is read under "name" while the value is read under "nameReference".
			this.m_IsNameDefault						= element.Attributes.IsPropertyDefault			(           "name"									);
			
			this.m_Description							= element.Attributes.GetPropertyValue<string>	(           "description"							);
			this.m_IsDescriptionDefault					= element.Attributes.IsPropertyDefault			(           "description"							);
			
			this.m_DescriptionType						= element.Attributes.GetPropertyValue<string>	(           "descriptionType"						);
			this.m_IsDescriptionTypeDefault				= element.Attributes.IsPropertyDefault			(           "descriptionType"						);
			
			this.m_DescriptionPosition					= element.Attributes.GetPropertyValue<string>	(           "descriptionPosition"					);
			this.m_IsDescriptionPositionDefault			= element.Attributes.IsPropertyDefault			(           "descriptionPosition"					);
			
			this.m_Picture								= element.Attributes.GetPropertyValue<string>	(           "picture"								);
			this.m_IsPictureDefault						= element.Attributes.IsPropertyDefault			(           "picture"								);
			
			this.m_ThemeClass							= element.Attributes.GetPropertyValue<string>	(           "themeClass"							);
			this.m_IsThemeClassDefault					= element.Attributes.IsPropertyDefault			(           "themeClass"							);
			
			this.m_AttributeCellThemeClass				= element.Attributes.GetPropertyValue<string>	(           "attributeCellThemeClass"				);
			this.m_IsAttributeCellThemeClassDefault		= element.Attributes.IsPropertyDefault			(           "attributeCellThemeClass"				);
			
			this.m_LabelThemeClass						= element.Attributes.GetPropertyValue<string>	(           "labelThemeClass"						);
			this.m_IsLabelThemeClassDefault				= element.Attributes.IsPropertyDefault			(           "labelThemeClass"						);
			
			this.m_LabelCellThemeClass					= element.Attributes.GetPropertyValue<string>	(           "labelCellThemeClass"					);
			this.m_IsLabelCellThemeClassDefault			= element.Attributes.IsPropertyDefault			(           "labelCellThemeClass"					);
			
			this.m_Default								= element.Attributes.GetPropertyValue<string>	(           "default"								);
			this.m_IsDefaultDefault						= element.Attributes.IsPropertyDefault			(           "default"								);
			
			this.m_AllValue								= element.Attributes.GetPropertyValue<bool>   	(           "allValue"								);
			this.m_IsAllValueDefault					= element.Attributes.IsPropertyDefault			(           "allValue"								);
			
			this.m_DomainReference				        = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>(           "domainReference"							);
			// As with name, the flag comes from "domain" and the value from "domainReference".
			this.m_IsDomainDefault						= element.Attributes.IsPropertyDefault			(           "domain"								);
			
			this.m_ReadOnly								= element.Attributes.GetPropertyValue<bool>   	(           "readOnly"								);
			this.m_IsReadOnlyDefault					= element.Attributes.IsPropertyDefault			(           "readOnly"								);
			
			this.m_Extend								= element.Attributes.GetPropertyValue<int>		(           "extend"								);
			this.m_IsExtendDefault						= element.Attributes.IsPropertyDefault			(           "extend"								);
			
			this.m_AssignInBusinessComponent				= element.Attributes.GetPropertyValue<bool>   	(           "assignInBusinessComponent"				);
			this.m_IsAssignInBusinessComponentDefault	= element.Attributes.IsPropertyDefault			(           "assignInBusinessComponent"				);
			
			this.m_EnableOnDisplayMode					= element.Attributes.GetPropertyValue<bool>   	(           "enableOnDisplayMode"					);
			this.m_IsEnableOnDisplayModeDefault			= element.Attributes.IsPropertyDefault			(           "enableOnDisplayMode"					);
			
			foreach(PatternInstanceElement child in element.Children)
			{
				switch(child.Name)
				{
					case "controlInfo":
							 {
								ControlInfoElement item = new ControlInfoElement();
								item.LoadFrom(child);
								// Assigning through the property reparents the loaded child to
								// this element.
								this.ControlInfo = item;
							 }
						break;
					case "prompt":
						{
							PromptRuleElement item = new PromptRuleElement();
							item.LoadFrom(child);
							this.Prompt = item;
						}
						break;
					case "help":
						{
							// Every child of "help" is loaded as a paragraph, whatever its own
							// name.
							foreach(PatternInstanceElement grandchild in child.Children)
							{
								HelpParagraphElement item = new HelpParagraphElement();
								item.LoadFrom(grandchild);
								this.Help.Add(item);
							}
						}
						break;
					case "documentation":
					{
						
						// Every child of "documentation" is loaded as a content item, whatever its
						// own name.
						foreach(PatternInstanceElement grandchild in child.Children)
						{
							DocumentationContentElement item = new DocumentationContentElement();
							item.LoadFrom(grandchild);
							this.Documentation.Add(item);
						}
					}
					break;
				}
			}
		}
		
		#endregion
		
		#region SaveTo
		
		/// <summary>
		/// Writes this element into a FilterAttribute element: default or null settings are
		/// skipped, then the controlInfo, prompt, help and documentation children are added in that
		/// order. The target is reinitialised first, so anything it held before is replaced.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
				throw new System.ArgumentNullException("element");
			
			if(element.Type != "FilterAttribute")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					              this.GetType().FullName, "FilterAttribute"));
			
			element.Initialize();
			
			// The serializing property is set before any write and reset at the very end, so it
			// brackets every attribute and child written below.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// The attribute goes out only as its reference, so a resolved Name and its reference
			// must stay in step; the Name setter keeps them in step.
			SaveAttribute(element,	"nameReference", 							this.m_NameReference, 							this.m_IsNameDefault								);
			SaveAttribute(element,	"description", 								this.m_Description, 							this.m_IsDescriptionDefault							);
			SaveAttribute(element,	"descriptionType", 							this.m_DescriptionType, 						this.m_IsDescriptionTypeDefault						);
			SaveAttribute(element,	"descriptionPosition", 						this.m_DescriptionPosition, 					this.m_IsDescriptionPositionDefault					);
			SaveAttribute(element,	"picture", 									this.m_Picture, 								this.m_IsPictureDefault								);
			SaveAttribute(element,	"themeClass", 								this.m_ThemeClass, 								this.m_IsThemeClassDefault							);
			SaveAttribute(element,	"attributeCellThemeClass", 					this.m_AttributeCellThemeClass, 				this.m_IsAttributeCellThemeClassDefault				);
			SaveAttribute(element,	"labelThemeClass", 							this.m_LabelThemeClass, 						this.m_IsLabelThemeClassDefault						);
			SaveAttribute(element,	"labelCellThemeClass", 						this.m_LabelCellThemeClass, 					this.m_IsLabelCellThemeClassDefault					);
			SaveAttribute(element,	"default", 									this.m_Default, 								this.m_IsDefaultDefault								);
			// Value types are boxed and never null, so for booleans and Extend only the default
			// flag decides. For example, Extend left at 0 after Initialize keeps its flag true and
			// is skipped, while Extend set to 0 through the property is written.
			SaveAttribute(element,	"allValue", 								this.m_AllValue, 								this.m_IsAllValueDefault							);
			SaveAttribute(element,	"domainReference", 							this.m_DomainReference, 						this.m_IsDomainDefault								);
			SaveAttribute(element,	"readOnly", 								this.m_ReadOnly, 								this.m_IsReadOnlyDefault							);
			SaveAttribute(element,	"extend", 									this.m_Extend, 									this.m_IsExtendDefault								);
			SaveAttribute(element,	"assignInBusinessComponent", 					this.m_AssignInBusinessComponent, 				this.m_IsAssignInBusinessComponentDefault			);
			SaveAttribute(element,	"enableOnDisplayMode",						this.m_EnableOnDisplayMode,						this.m_IsEnableOnDisplayModeDefault					);
			
			if(this.m_ControlInfo != null)
			{
				PatternInstanceElement subelement = element.Children.AddNewElement("controlInfo");
				this.m_ControlInfo.SaveTo(subelement);
			}
			
			if(this.m_Prompt != null)
			{
				PatternInstanceElement subelement = element.Children.AddNewElement("prompt");
				this.m_Prompt.SaveTo(subelement);
			}
			
			if(this.m_Help != null)
			{
				// The "help" container is added only when there is at least one paragraph, and it
				// has to exist before the loop below looks it up by name; an empty Help writes no
				// "help" child at all.
				if(this.m_Help.Count > 0)
					element.Children.AddNewElement("help");
				foreach(HelpParagraphElement item in this.Help)
				{
					PatternInstanceElement subelement = element.Children["help"].Children.AddNewElement("paragraph");
					item.SaveTo(subelement);
				}
			}
			if(this.m_Documentation != null)
			{
				// Same rule as help: the "documentation" child exists only when there is content,
				// and each item becomes a "content" child of it.
				if(this.m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach(DocumentationContentElement item in this.Documentation)
				{
					PatternInstanceElement subelement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(subelement);
				}
			}
			
			// Read back after all children are added so the stored path is the one the target
			// element now has.
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Writes a single attribute only when it was set explicitly and has a value. An explicitly
		/// set empty string is still written, because only null is skipped.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if(!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#endregion
		
		#region Clone
		
		/// <summary>
		/// Builds a new element by copying each setting through its public setter, so every copied
		/// setting, defaulted or not, is marked as non-default in the copy. Name and Domain are
		/// read through their getters, which may resolve references through this element's Parent.
		/// ControlInfo, Prompt, help paragraphs and documentation content are cloned item by item.
		/// The copy has no Parent, so its own lazy lookups need one before use.
		/// </summary>
		public FilterAttributeElement Clone()
		{
			FilterAttributeElement element = new FilterAttributeElement();
			
			element.Name						= this.Name									;
			element.Description					= this.Description							;
			element.DescriptionType					= this.DescriptionType						;
			element.DescriptionPosition				= this.DescriptionPosition					;
			element.Picture						= this.Picture								;
			element.ThemeClass					= this.ThemeClass							;
			element.AttributeCellThemeClass				= this.AttributeCellThemeClass					;
			element.LabelThemeClass					= this.LabelThemeClass						;
			element.LabelCellThemeClass				= this.LabelCellThemeClass					;
			element.Default						= this.Default								;
			element.AllValue					= this.AllValue								;
			element.Domain						= this.Domain								;
			element.ReadOnly					= this.ReadOnly								;
			element.Extend						= this.Extend								;
			element.AssignInBusinessComponent			= this.AssignInBusinessComponent				;
			element.EnableOnDisplayMode				= this.EnableOnDisplayMode					;
			if(this.ControlInfo != null)
			{
				element.ControlInfo = this.ControlInfo.Clone();
			}
			if(this.Prompt != null)
			{
				element.Prompt = this.Prompt.Clone();
			}
			if(this.Help != null)
			{
				foreach(HelpParagraphElement item in this.Help)
				{
					element.Help.Add(item.Clone());
				}
			}
			if(this.Documentation != null)
			{
				foreach(DocumentationContentElement item in this.Documentation)
				{
					element.Documentation.Add(item.Clone());
				}
			}
			return element;
		}

		/// <summary>
		/// Explicit interface member that returns the same typed copy as the public Clone.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{ return this.Clone(); }
		
		#endregion
		
		#region GetElement

		/// <summary>
		/// Resolves a path of child segments below this element; an empty path returns this
		/// element. The list is consumed from the front as it goes, so the caller's list is
		/// shortened. For example, a path whose first segment parses to "help" and second to
		/// "paragraph" with index 1 returns Help[1].GetElement on the remaining list, while an
		/// index outside 0 to Help.Count - 1 returns null.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if(path.Count == 0)
				return this;
			
			string name;
			int index;
			
			// Only the name part is used for the first segment; any index parsed from it is
			// ignored for the single-valued children.
			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);
			
			switch(name)
			{
					case "controlInfo":
						if(this.ControlInfo != null)
							return this.ControlInfo.GetElement(path);
						// An absent optional child gives null rather than an exception.
						return null;
					case "prompt":
						if(this.Prompt != null)
							return this.Prompt.GetElement(path);
						return null;
					case "help":
					{
						// A path that ends at "help" returns the whole collection rather than one
						// paragraph.
						if(path.Count == 0)
							return this.Help;
						
						string grandName;
						int grandIndex;
						
						PXWorkWithInstance.ParseChildPath(path[0], out grandName, out grandIndex);
						// Only "paragraph" is valid under "help"; any other name throws, naming
						// both levels in the message.
						if(grandName != "paragraph")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + grandName, this.GetType()));
						
						path.RemoveAt(0);
						
						if(this.Help != null && 0 <= grandIndex && grandIndex < this.Help.Count)
							return this.Help[grandIndex].GetElement(path);
						
						return null;
					}
					case "documentation":
					{
						if(path.Count == 0)
							return this.Documentation;
						
						string grandName;
						int grandIndex;
						
						PXWorkWithInstance.ParseChildPath(path[0], out grandName, out grandIndex);
						// Only "content" is valid under "documentation"; other names throw in the
						// same way as for help.
						if(grandName != "content")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + grandName, this.GetType()));
						
						path.RemoveAt(0);
						
						if(this.Documentation != null && 0 <= grandIndex && grandIndex < this.Documentation.Count)
							return this.Documentation[grandIndex].GetElement(path);
						
						return null;
					}
			}
			
			// Reached for any first segment not handled above.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
		}
		
		#endregion
		
		#region ToString
		
		/// <summary>
		/// Shows the attribute name; when there is none, NameName is null and the null argument
		/// formats as an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.NameName);
		}
		#endregion
	}
}
