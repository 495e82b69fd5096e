using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class that represents a View element from a Work With Instance object
	/// </summary>
	public class ViewElement : UComponentElement, IPXWorkWithInstanceElement
	{	//1
		#region Constants

		/// <summary>
		/// Constants for BackLink element attribute
		/// </summary>
		public static class BackLinkValue
		{ //2
			#region Constants
			/// <summary>
			/// Constant for value 'Enabled'
			/// </summary>
			public const string Enabled = "Enabled";

			/// <summary>
			/// Constant for value 'Disabled'
			/// </summary>
			public const string Disabled = "Disabled";
			#endregion
		} //2

		/// <summary>
		/// Constants for DisplaySections element attribute
		/// </summary>
		public static class DisplaySectionsValue
		{ //2
			#region Constants
			/// <summary>
			/// Constant for value 'Platform Default'
			/// </summary>
			public const string PlatformDefault = "Platform Default";

			/// <summary>
			/// Constant for value 'Tab'
			/// </summary>
			public const string Tab = "Tab";

			/// <summary>
			/// Constant for value 'Inline'
			/// </summary>
			public const string Inline = "Inline";

			/// <summary>
			/// Constant for value 'Link'
			/// </summary>
			public const string Link = "Link";
			#endregion Constants
		} //2

		/// <summary>
		/// Constants for ImagePosition element attribute
		/// </summary>
		public static class ImagePositionValue
		{ //2
			#region Constants
			/// <summary>
			/// Constant for value 'Platform Default'
			/// </summary>
			public const string PlatformDefault = "Platform Default";

			/// <summary>
			/// Constant for value 'Above Text'
			/// </summary>
			public const string AboveText = "Above Text";

			/// <summary>
			/// Constant for value 'Below Text'
			/// </summary>
			public const string BelowText = "Below Text";

			/// <summary>
			/// Constant for value 'Before Text'
			/// </summary>
			public const string BeforeText = "Before Text";

			/// <summary>
			/// Constant for value 'After Text'
			/// </summary>
			public const string AfterText = "After Text";

			/// <summary>
			/// Constant for value 'Behind Text'
			/// </summary>
			public const string BehindText = "Behind Text";

			#endregion
		} //2

		/// <summary>
		/// Constants of values for 'ShowProgramName' attribute.
		/// </summary>
		public static class ShowProgramNameValue
		{ //2
			#region Constants
			/// <summary>
			/// Constant for value 'True'
			/// </summary>
			public const string True = "True";

			/// <summary>
			/// Constant for value 'False'
			/// </summary>
			public const string False = "False";

			/// <summary>
			/// Constant for value '<default>'
			/// </summary>
			public const string Default = "<default>";
			#endregion
		} //2

		/// <summary>
		/// Constants for Type element attribute
		/// </summary>
		public static class TypeValue
		{ //2
			#region Constants
			/// <summary>
			/// Constant for value 'View'
			/// </summary>
			public const string View = "View";

			/// <summary>
			/// Constant for value 'Popup'
			/// </summary>
			public const string Popup = "Popup";
			#endregion
		} //2
		#endregion

		//------------------------------------------------------------------------------
		/// <summary>
		/// Protected field identifying its type element.
		/// </summary>
		protected string m_ElementName;

		#region Attributes

		/// <summary>
		/// Protected field identifying 'Caption' element value.
		/// </summary>
		private string m_Caption;

		/// <summary>
		/// Protected field identifying if the 'Caption' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsCaptionDefault;

		/// <summary>
		/// Protected field identifying 'Description' element value.
		/// </summary>
		private string m_Description;

		/// <summary>
		/// Protected field identifying if the 'Description' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsDescriptionDefault;

		/// <summary>
		/// Protected field identifying 'BackToSelection' element value.
		/// </summary>
		private bool m_BackToSelection;

		/// <summary>
		/// Protected field identifying if the 'BackToSelection' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsBackToSelectionDefault;

		/// <summary>
		/// Protected field identifying 'MasterPage' element value.
		/// </summary>
		private string m_MasterPage;

		/// <summary>
		/// Protected field identifying if the 'MasterPage' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsMasterPageDefault;

		/// <summary>
		/// Protected field identifying 'Theme' element value.
		/// </summary>
		private string m_Theme;

		/// <summary>
		/// Protected field identifying if the 'Theme' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsThemeDefault;

		/// <summary>
		/// Protected field identifying 'SwitchTabOnError' element value.
		/// </summary>
		private bool m_SwitchTabOnError;

		/// <summary>
		/// Protected field identifying if the 'SwitchTabOnError' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsSwitchTabOnErrorDefault;

		/// <summary>
		/// Protected field identifying 'ShowProgramName' element value.
		/// </summary>
		private string m_ShowProgramName;

		/// <summary>
		/// Protected field identifying if the 'ShowProgramName' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsShowProgramNameDefault;

		/// <summary>
		/// Protected field identifying 'IsMain' element value.
		/// </summary>
		private bool m_IsMain;

		/// <summary>
		/// Protected field identifying if the 'IsMain' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsIsMainDefault;

		/// <summary>
		/// Protected field identifying 'Type' element value.
		/// </summary>
		private string m_Type;

		/// <summary>
		/// Protected field identifying if the 'Type' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsTypeDefault;

		/// <summary>
		/// Protected field identifying 'EnterOnSwitchTab' element value.
		/// </summary>
		private bool m_EnterOnSwitchTab;

		/// <summary>
		/// Protected field identifying if the 'EnterOnSwitchTab' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsEnterOnSwitchTabDefault;

		/// <summary>
		/// Protected field identifying 'IsGXFlowTask' element value.
		/// </summary>
		private bool m_IsGXFlowTask;

		/// <summary>
		/// Protected field identifying if the 'IsGXFlowTask' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsIsGXFlowTaskDefault;

		/// <summary>
		/// Protected field identifying 'BackLink' element value.
		/// </summary>
		private string m_BackLink;

		/// <summary>
		/// Protected field identifying if the 'BackLink' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsBackLinkDefault;

		/// <summary>
		/// Protected field identifying 'BackLinkView' element value.
		/// </summary>
		private bool m_BackLinkView;

		/// <summary>
		/// Protected field identifying if the 'BackLinkView' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsBackLinkViewDefault;

		/// <summary>
		/// Protected field identifying 'BackLinkReset' element value.
		/// </summary>
		private bool m_BackLinkReset;

		/// <summary>
		/// Protected field identifying if the 'BackLinkReset' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsBackLinkResetDefault;

		/// <summary>
		/// Protected field identifying 'ForceEventActions' element value.
		/// </summary>
		private bool m_ForceEventActions;

		/// <summary>
		/// Protected field identifying if the 'ForceEventActions' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsForceEventActionsDefault;

		/// <summary>
		/// Protected field identifying 'TemplateObject' element value.
		/// </summary>
		private Artech.Genexus.Common.Objects.WebPanel m_TemplateObject;

		/// <summary>
		/// Protected field identifying 'TemplateObject' element KBObjectReference value.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_TemplateObjectReference;

		/// <summary>
		/// Protected field identifying 'TemplateObject' element KBObject name.
		/// </summary>
		private string m_TemplateObjectName;

		/// <summary>
		/// Protected field identifying if the 'TemplateObject' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsTemplateObjectDefault;

		/// <summary>
		/// Protected field identifying 'TemplateSDObject' element value.
		/// </summary>
		private Artech.Patterns.WorkWithDevices.Objects.SDPanel m_TemplateSDObject;

		/// <summary>
		/// Protected field identifying 'TemplateSDObject' element KBObjectReference value.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_TemplateSDObjectReference;

		/// <summary>
		/// Protected field identifying 'TemplateSDObject' element KBObject name.
		/// </summary>
		private string m_TemplateSDObjectName;

		/// <summary>
		/// Protected field identifying if the 'TemplateSDObject' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsTemplateSDObjectDefault;

		/// <summary>
		/// Protected field identifying 'DisplaySections' element value.
		/// </summary>
		private string m_DisplaySections;

		/// <summary>
		/// Protected field identifying if the 'DisplaySections' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsDisplaySectionsDefault;

		/// <summary>
		/// Protected field identifying 'ImagePosition' element value.
		/// </summary>
		private string m_ImagePosition;

		/// <summary>
		/// Protected field identifying if the 'ImagePosition' is the default value.
		/// Its also computed considering the value
		/// </summary>
		private bool m_IsImagePositionDefault;
		#endregion

		#region Elements
		/// <summary>
		/// Protected field identifying 'Parameters' element value.
		/// </summary>
		private ParametersElement m_Parameters;

		/// <summary>
		/// Protected field identifying 'Layouts' element value.
		/// </summary>
		private ViewLayoutsElement m_Layouts;

		/// <summary>
		/// Protected field identifying 'Sections' element value.
		/// </summary>
		private SectionsElement m_Sections;

		/// <summary>
		/// Protected field identifying 'Conditions' element value.
		/// </summary>
		private ConditionsElement m_Conditions;

		/// <summary>
		/// Protected field identifying 'Codes' element value.
		/// </summary>
		private CodesElement m_Codes;

		/// <summary>
		/// Protected field identifying 'Actions' element value.
		/// </summary>
		private ActionsElement m_Actions;

		/// <summary>
		/// Protected field identifying 'Confirms' element value.
		/// </summary>
		private ConfirmsElement m_Confirms;

		/// <summary>
		/// Protected field identifying 'Variables' element value.
		/// </summary>
		private VariablesElement m_Variables;

		/// <summary>
		/// Protected field identifying 'Documentation' element value.
		/// </summary>
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Protected field identifying 'Help' element value.
		/// </summary>
		private HelpElement m_Help;
		#endregion

		private LevelElement m_Parent;

		//------------------------------------------------------------------------------
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ViewElement()
		{ //2
			Initialize();
		} //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Initialize all the elements.
		/// </summary>
		///
		public void Initialize()
		{ //2 //3
			//Initialize type variable
			m_ElementName = "<Unknown>";

			#region Initialize attribute
			// Every default flag starts as true, so a freshly built view writes no attributes on
			// save. The string defaults match the constants declared above, for example "View" for
			// TypeValue.View and "Platform Default" for DisplaySectionsValue.PlatformDefault.
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_BackToSelection = true;
			m_IsBackToSelectionDefault = true;
			m_MasterPage = "<default>";
			m_IsMasterPageDefault = true;
			m_Theme = "<default>";
			m_IsThemeDefault = true;
			m_SwitchTabOnError = true;
			m_IsSwitchTabOnErrorDefault = true;
			m_ShowProgramName = "<default>";
			m_IsShowProgramNameDefault = true;
			m_IsMain = false;
			m_IsIsMainDefault = true;
			m_Type = "View";
			m_IsTypeDefault = true;
			m_EnterOnSwitchTab = false;
			m_IsEnterOnSwitchTabDefault = true;
			m_IsGXFlowTask = false;
			m_IsIsGXFlowTaskDefault = true;
			m_BackLink = "Enabled";
			m_IsBackLinkDefault = true;
			m_BackLinkView = true;
			m_IsBackLinkViewDefault = true;
			m_BackLinkReset = false;
			m_IsBackLinkResetDefault = true;
			m_ForceEventActions = false;
			m_IsForceEventActionsDefault = true;
			m_TemplateObject = null;
			m_TemplateObjectReference = null;
			m_TemplateObjectName = null;
			m_IsTemplateObjectDefault = true;
			m_TemplateSDObject = null;
			m_TemplateSDObjectReference = null;
			m_TemplateSDObjectName = null;
			m_IsTemplateSDObjectDefault = true;
			m_DisplaySections = "Platform Default";
			m_IsDisplaySectionsDefault = true;
			m_ImagePosition = "Platform Default";
			m_IsImagePositionDefault = true;
			#endregion

			#region Initialize element
			// Parameters, Layouts, Conditions and Actions start null and exist only after loading
			// or assignment. Sections and the list children are always created, so the Add and
			// Find helpers and the Clone loops can use them without null checks.
			m_Parameters = null;
			m_Layouts = null;
			m_Sections = new SectionsElement();
			m_Sections.Parent = this;
			m_Conditions = null;
			m_Codes = new CodesElement();
			m_Codes.Parent = this;
			// The list children get their element names here, while Sections is created without
			// one.
			m_Codes.ElementName = "codes";
			m_Actions = null;
			m_Confirms = new ConfirmsElement();
			m_Confirms.Parent = this;
			m_Confirms.ElementName = "confirms";
			m_Variables = new VariablesElement();
			m_Variables.Parent = this;
			m_Variables.ElementName = "variables";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";
			#endregion
		} //3 //2

		#region IPXWorkWithInstanceElement Members

		/// <summary>
		/// Get the Pattern Instance where the element is contained.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// The instance is found by walking up through Parent. A view whose Parent is not yet
			// set throws here, and so does everything that reads Instance, including ObjectName
			// and the lazy template getters.
			get { return  ((IPXWorkWithInstanceElement)Parent).Instance; }
		}


		/// <summary>
		/// Get the parent element, if the element has the Parent.
		/// </summary>
		///
		public LevelElement Parent
		{ //3 //4
			get { return m_Parent; }
			internal set { m_Parent = value; }
		} //4 //3

		/// <summary>
		/// Get the parent element, if the element has the Parent.
		/// in IPXWorkWithInstanceElement interface
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Type of this component (UComponent).
		/// </summary>
		ComponentType UComponentElement.ComponentType
		{
			get { return ComponentType.Unknown; }
		}

		/// <summary>
		/// Name of the object generated for this component.
		/// </summary>
		public string ObjectName
		{
			// The name comes from the instance settings, not from this view, so every view of one
			// instance reports the same value.
			get { return Instance.Settings.ElementName; }
		}

		/// <summary>
		/// Parameters of this component.
		/// </summary>
		public IPXWorkWithInstanceElement ComponentParameters
		{
			get { return Parameters; }
		}
		#endregion

		//------------------------------------------------------------------------------
		/// <summary>
		/// Type of this component (XML_Element).
		/// </summary>
		///
		internal string ElementName
		{ //3 //4
			get { return m_ElementName; }
		} //4 //3

		#region Properties

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: Caption
		/// </summary>
		///
		public string Caption
		{
			get { return m_Caption; }
			// Any assignment marks the attribute as non-default, even one that repeats the default
			// value, so the value is then written on save.
			set { m_Caption = value; m_IsCaptionDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: Description
		/// </summary>
		///
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; m_IsDescriptionDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: BackToSelection
		/// </summary>
		///
		public bool BackToSelection
		{
			get { return m_BackToSelection; }
			set { m_BackToSelection = value; m_IsBackToSelectionDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: MasterPage
		/// </summary>
		///
		public string MasterPage
		{
			get { return m_MasterPage; }
			set { m_MasterPage = value; m_IsMasterPageDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: Theme
		/// </summary>
		///
		public string Theme
		{
			get { return m_Theme; }
			set { m_Theme = value; m_IsThemeDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: SwitchTabOnError
		/// </summary>
		///
		public bool SwitchTabOnError
		{
			get { return m_SwitchTabOnError; }
			set { m_SwitchTabOnError = value; m_IsSwitchTabOnErrorDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: ShowProgramName
		/// </summary>
		///
		public string ShowProgramName
		{
			get { return m_ShowProgramName; }
			set { m_ShowProgramName = value; m_IsShowProgramNameDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: IsMain
		/// </summary>
		///
		public bool IsMain
		{
			get { return m_IsMain; }
			set { m_IsMain = value; m_IsIsMainDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: Type
		/// </summary>
		///
		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; m_IsTypeDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: EnterOnSwitchTab
		/// </summary>
		///
		public bool EnterOnSwitchTab
		{
			get { return m_EnterOnSwitchTab; }
			set { m_EnterOnSwitchTab = value; m_IsEnterOnSwitchTabDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: IsGXFlowTask
		/// </summary>
		///
		public bool IsGXFlowTask
		{
			get { return m_IsGXFlowTask; }
			set { m_IsGXFlowTask = value; m_IsIsGXFlowTaskDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: BackLink
		/// </summary>
		///
		public string BackLink
		{
			get { return m_BackLink; }
			set { m_BackLink = value; m_IsBackLinkDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: BackLinkView
		/// </summary>
		///
		public bool BackLinkView
		{
			get { return m_BackLinkView; }
			set { m_BackLinkView = value; m_IsBackLinkViewDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: BackLinkReset
		/// </summary>
		///
		public bool BackLinkReset
		{
			get { return m_BackLinkReset; }
			set { m_BackLinkReset = value; m_IsBackLinkResetDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: ForceEventActions
		/// </summary>
		///
		public bool ForceEventActions
		{
			get { return m_ForceEventActions; }
			set { m_ForceEventActions = value; m_IsForceEventActionsDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: TemplateObject
		/// </summary>
		///
        public Artech.Genexus.Common.Objects.WebPanel TemplateObject
		{
			get
			{ //3
				// m_TemplateObject must be loaded if it is null but there is a reference
				// Model is always passed, cached KBObjects will be evaluated
				if (m_TemplateObject == null && m_TemplateObjectReference != null)
                {
                    // The object is resolved only on first access and then cached in the field. If
                    // the reference resolves to null, the lookup runs again on every access. The
                    // cast requires the referenced object to be a WebPanel. Instance must be
                    // reachable through Parent, or this throws.
                    m_TemplateObject = (Artech.Genexus.Common.Objects.WebPanel)m_TemplateObjectReference.GetKBObject(Instance.Model);
				}
				return m_TemplateObject;
			} //3
			set
			{ //3
				m_TemplateObject = value;
				// Object, reference and name are always kept in step. Assigning null clears all
				// three but still marks the value as non-default.
				m_TemplateObjectReference = (value != null ? new KBObjectReference(value) : null);
				m_TemplateObjectName = (value != null ? value.Name : null);
				m_IsTemplateObjectDefault = false;
			} //3
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: TemplateObject's Name
		/// </summary>
		///
		public string TemplateObjectName
		{
			get
			{ //3
				// Model is always passed, cached KBObjects will be evaluated
				if (m_TemplateObjectName == null && m_TemplateObjectReference != null)
				{ //4
					// The name is taken from the reference without loading the object itself. It
					// is cached after the first non-null result.
					m_TemplateObjectName = m_TemplateObjectReference.GetName(Instance.Model);
				} //4
				return m_TemplateObjectName;
			} //3
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: TemplateSDObject
		/// </summary>
		///
        public Artech.Patterns.WorkWithDevices.Objects.SDPanel TemplateSDObject
		{
			get
			{ //3
				// m_TemplateSDObject must be loaded if it is null but there is a reference
				// Model is always passed, cached KBObjects will be evaluated
				if (m_TemplateSDObject == null && m_TemplateSDObjectReference != null)
                {
                    // This is resolved lazily as with TemplateObject. The referenced object must
                    // be an SDPanel for the cast to succeed, and a null result is looked up again
                    // on every read.
                    m_TemplateSDObject = (Artech.Patterns.WorkWithDevices.Objects.SDPanel)m_TemplateSDObjectReference.GetKBObject(Instance.Model);
				}
				return m_TemplateSDObject;
			} //3
			set
			{ //3
				m_TemplateSDObject = value;
				// This keeps the SD object, its reference and its name consistent, and null clears
				// all three.
				m_TemplateSDObjectReference = (value != null ? new KBObjectReference(value) : null);
				m_TemplateSDObjectName = (value != null ? value.Name : null);
				m_IsTemplateSDObjectDefault = false;
			} //3
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: TemplateSDObject's Name
		/// </summary>
		///
		public string TemplateSDObjectName
		{
			get
			{ //3
				// Model is always passed, cached KBObjects will be evaluated
				if (m_TemplateSDObjectName == null && m_TemplateSDObjectReference != null)
				{ //4
					// The name is resolved from the reference without loading the SDPanel, and it
					// is cached once found.
					m_TemplateSDObjectName = m_TemplateSDObjectReference.GetName(Instance.Model);
				} //4
				return m_TemplateSDObjectName;
			} //3
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: DisplaySections
		/// </summary>
		///
		public string DisplaySections
		{
			get { return m_DisplaySections; }
			set { m_DisplaySections = value; m_IsDisplaySectionsDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Attributes element: ImagePosition
		/// </summary>
		///
		public string ImagePosition
		{
			get { return m_ImagePosition; }
			set { m_ImagePosition = value; m_IsImagePositionDefault = false; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Parameters'
		/// </summary>
		///
		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			set
			{
				m_Parameters = value;
				// The assigned value must not be null, since its Parent is set straight away. The
				// same applies to Layouts, Conditions and Actions.
				m_Parameters.Parent = this;
			}
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Layouts'
		/// </summary>
		///
		public ViewLayoutsElement Layouts
		{
			get { return m_Layouts; }
			set
			{
				m_Layouts = value;
				m_Layouts.Parent = this;
			}
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Sections'
		/// </summary>
		///
		public SectionsElement Sections
		{
			get { return m_Sections; }
			set {
				// Sections must never be null, because Clone and SaveTo use it without a further
				// check.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Sections = value;
				m_Sections.Parent = this;
			}
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Conditions'
		/// </summary>
		///
		public ConditionsElement Conditions
		{
			get { return m_Conditions; }
			set
			{
				m_Conditions = value;
				m_Conditions.Parent = this;
			}
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Codes'
		/// </summary>
		///
		public CodesElement Codes
		{
			get { return m_Codes; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Actions'
		/// </summary>
		///
		public ActionsElement Actions
		{
			get { return m_Actions; }
			set {
				m_Actions = value;
				m_Actions.Parent = this;
			}
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Confirms'
		/// </summary>
		///
		public ConfirmsElement Confirms
		{
			get { return m_Confirms; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Variables'
		/// </summary>
		///
		public VariablesElement Variables
		{
			get { return m_Variables; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Documentation'
		/// </summary>
		///
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Subelement 'Help'
		/// </summary>
		///
		public HelpElement Help
		{
			get { return m_Help; }
		}
		#endregion

		#region Helpers
		//------------------------------------------------------------------------------
		/// <summary>
		/// Add Code element.
		/// </summary>
		public CodeElement AddCode()
		{ //2 //3
			CodeElement subElement = new CodeElement();
			// The new code is appended at the end, so its index in a GetElement path is Count
			// minus one after the call.
			m_Codes.Add(subElement);
			return subElement;
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Add Confirm element.
		/// </summary>
		public ConfirmElement AddConfirm()
		{ //2 //3
			ConfirmElement subElement = new ConfirmElement();
			m_Confirms.Add(subElement);
			return subElement;
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Add Confirm element.
		/// </summary>
		public ConfirmElement AddConfirm(string name)
		{ //2 //3
			// The name is not checked against existing confirms, so several entries may share one
			// name.
			ConfirmElement subElement = new ConfirmElement(name);
			m_Confirms.Add(subElement);
			return subElement;
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Find Confirm element with the specified name.
		/// </summary>
		public ConfirmElement FindConfirm(string name)
		{ //2 //3
			// The name comparison is exact and case-sensitive.
			return this.Confirms.Find(delegate(ConfirmElement confirmElement) { return confirmElement.Name == name; });
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Add Variable element.
		/// </summary>
		public VariableElement AddVariable()
		{ //2 //3
			VariableElement subElement = new VariableElement();
			m_Variables.Add(subElement);
			return subElement;
		} //3 //2

        //------------------------------------------------------------------------------
		/// <summary>
		/// Add Variable element.
		/// </summary>
        public VariableElement AddVariable(string name)
        { //2 //3
            // The name is not checked against existing variables, so duplicates can be added.
            VariableElement subElement = new VariableElement(name);
            m_Variables.Add(subElement);
            return subElement;
        } //3 //2

        //------------------------------------------------------------------------------
		/// <summary>
		/// Find Variable element with the specified name.
		/// </summary>
		public VariableElement FindVariable(string name)
		{ //2 //3
			// The name comparison is exact and case-sensitive.
			return this.Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Add DocumentationContent element.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{ //2 //3
			DocumentationContentElement subElement = new DocumentationContentElement();
			m_Documentation.Add(subElement);
			return subElement;
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Add HelpParagraph element.
		/// </summary>
		public HelpParagraphElement AddHelpParagraph()
		{ //2 //3
			HelpParagraphElement subElement = new HelpParagraphElement();
			m_Help.Add(subElement);
			return subElement;
		} //3 //2
		#endregion

		#region Loading
		//------------------------------------------------------------------------------
		/// <summary>
		/// Represents the internal path of a child instance element.
		/// </summary>
		public string InternalPath { get; internal set; }

		//------------------------------------------------------------------------------
		/// <summary>
		/// Load the element from a Pattern Instance Element.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{ //2
			InternalPath = element.InternalPath;

			// Initialize loading
			if (element == null)
			{ //3
				throw new ArgumentNullException("element");
			} //3
			// The type is checked, not the name. The name is kept separately in m_ElementName and
			// may vary between views.
			if (element.Type != "View")
			{ //3
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture,
					"Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "View"));
			} //3

			// Initialize the element with default values
			Initialize();

			// Load element attributes
			m_ElementName = element.Name;

			#region Load attributes
			// Both the value and the stored default state are read for each attribute. A value
			// that equals the Initialize default still counts as non-default if the stored element
			// marks it so, and it will be written back on save.
			m_Caption = element.Attributes.GetPropertyValue<string>("caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_BackToSelection = element.Attributes.GetPropertyValue<bool>("backToSelection");
			m_IsBackToSelectionDefault = element.Attributes.IsPropertyDefault("backToSelection");
			m_MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
			m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");
			m_Theme = element.Attributes.GetPropertyValue<string>("theme");
			m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
			m_SwitchTabOnError = element.Attributes.GetPropertyValue<bool>("switchTabOnError");
			m_IsSwitchTabOnErrorDefault = element.Attributes.IsPropertyDefault("switchTabOnError");
			m_ShowProgramName = element.Attributes.GetPropertyValue<string>("showProgramName");
			m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
			m_IsMain = element.Attributes.GetPropertyValue<bool>("isMain");
			m_IsIsMainDefault = element.Attributes.IsPropertyDefault("isMain");
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_EnterOnSwitchTab = element.Attributes.GetPropertyValue<bool>("enterOnSwitchTab");
			m_IsEnterOnSwitchTabDefault = element.Attributes.IsPropertyDefault("enterOnSwitchTab");
			m_IsGXFlowTask = element.Attributes.GetPropertyValue<bool>("isGXFlowTask");
			m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");
			m_BackLink = element.Attributes.GetPropertyValue<string>("backLink");
			m_IsBackLinkDefault = element.Attributes.IsPropertyDefault("backLink");
			m_BackLinkView = element.Attributes.GetPropertyValue<bool>("backLinkView");
			m_IsBackLinkViewDefault = element.Attributes.IsPropertyDefault("backLinkView");
			m_BackLinkReset = element.Attributes.GetPropertyValue<bool>("backLinkReset");
			m_IsBackLinkResetDefault = element.Attributes.IsPropertyDefault("backLinkReset");
			m_ForceEventActions = element.Attributes.GetPropertyValue<bool>("forceEventActions");
			m_IsForceEventActionsDefault = element.Attributes.IsPropertyDefault("forceEventActions");
			// Only the reference is read. The object and its name stay null from Initialize, so
			// the getters resolve them from the reference on first access.
			m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
			// We do not load the KBObject because getting it from modules would create needless dependencies.
			// We could use the Instance KBModel to load it but we prefer to delay it until it is really accessed. 
			m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");
			// Only the reference is stored here. The SDPanel and its name are resolved on demand
			// by the getters.
			m_TemplateSDObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateSDObjectReference");
			// We do not load the KBObject because getting it from modules would create needless dependencies.
			// We could use the Instance KBModel to load it but we prefer to delay it until it is really accessed. 
			m_IsTemplateSDObjectDefault = element.Attributes.IsPropertyDefault("templateSDObject");
			m_DisplaySections = element.Attributes.GetPropertyValue<string>("displaySections");
			m_IsDisplaySectionsDefault = element.Attributes.IsPropertyDefault("displaySections");
			m_ImagePosition = element.Attributes.GetPropertyValue<string>("imagePosition");
			m_IsImagePositionDefault = element.Attributes.IsPropertyDefault("imagePosition");
			#endregion

			#region Load elements
			// Unknown child names are ignored. A repeated "parameters", "layouts", "sections",
			// "conditions" or "actions" child replaces the earlier one. Repeated list children
			// such as "codes" append to the same collection.
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subElement in element.Children)
			{ //3 //4
				switch(subElement.Name)
				{ //5
					case "parameters" :
					{ //6
						ParametersElement subElementObject = new ParametersElement();
						subElementObject.LoadFrom(subElement);
						// Assigning through the property instead of the field sets the loaded
						// child's Parent to this view.
						this.Parameters = subElementObject;
						break;
					} //6
					case "layouts" :
					{ //6
						ViewLayoutsElement subElementObject = new ViewLayoutsElement();
						subElementObject.LoadFrom(subElement);
						this.Layouts = subElementObject;
						break;
					} //6
					case "sections" :
					{ //6
						SectionsElement subElementObject = new SectionsElement();
						subElementObject.LoadFrom(subElement);
						this.Sections = subElementObject;
						break;
					} //6
					case "conditions" :
					{ //6
						ConditionsElement subElementObject = new ConditionsElement();
						subElementObject.LoadFrom(subElement);
						this.Conditions = subElementObject;
						break;
					} //6
					case "codes" :
					{ //6
						// The "codes" node itself is not loaded, only its children. Each child is
						// loaded as a CodeElement whatever its name. The same pattern applies to
						// confirms, variables, documentation and help below.
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subSubElement in subElement.Children)
						{ //7 //8
							CodeElement subSubElementObject = new CodeElement();
							subSubElementObject.LoadFrom(subSubElement);
							this.Codes.Add(subSubElementObject);
						} //8 //7
						break;
					} //6
					case "actions" :
					{ //6
						ActionsElement subElementObject = new ActionsElement();
						subElementObject.LoadFrom(subElement);
						this.Actions = subElementObject;
						break;
					} //6
					case "confirms" :
					{ //6
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subSubElement in subElement.Children)
						{ //7 //8
							ConfirmElement subSubElementObject = new ConfirmElement();
							subSubElementObject.LoadFrom(subSubElement);
							this.Confirms.Add(subSubElementObject);
						} //8 //7
						break;
					} //6
					case "variables" :
					{ //6
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subSubElement in subElement.Children)
						{ //7 //8
							VariableElement subSubElementObject = new VariableElement();
							subSubElementObject.LoadFrom(subSubElement);
							this.Variables.Add(subSubElementObject);
						} //8 //7
						break;
					} //6
					case "documentation" :
					{ //6
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subSubElement in subElement.Children)
						{ //7 //8
							DocumentationContentElement subSubElementObject = new DocumentationContentElement();
							subSubElementObject.LoadFrom(subSubElement);
							this.Documentation.Add(subSubElementObject);
						} //8 //7
						break;
					} //6
					case "help" :
					{ //6
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subSubElement in subElement.Children)
						{ //7 //8
							HelpParagraphElement subSubElementObject = new HelpParagraphElement();
							subSubElementObject.LoadFrom(subSubElement);
							this.Help.Add(subSubElementObject);
						} //8 //7
						break;
					} //6

					default:
					break;
				} //5
			} //3 //4
			#endregion
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Save the element to a Pattern Instance Element.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{ //2
			if (element == null)
			{ //3
				throw new ArgumentNullException("element");
			} //3
			if (element.Type != "View")
			{ //3
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture,
					"Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "View"));
			} //3

			// Reinitialize the XML element
			element.Initialize();

			// Don't compute isDefault 
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			#region Save attributes
			SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "backToSelection", m_BackToSelection, m_IsBackToSelectionDefault);
			SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
			SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
			SaveAttribute(element, "switchTabOnError", m_SwitchTabOnError, m_IsSwitchTabOnErrorDefault);
			SaveAttribute(element, "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
			SaveAttribute(element, "isMain", m_IsMain, m_IsIsMainDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "enterOnSwitchTab", m_EnterOnSwitchTab, m_IsEnterOnSwitchTabDefault);
			SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
			SaveAttribute(element, "backLink", m_BackLink, m_IsBackLinkDefault);
			SaveAttribute(element, "backLinkView", m_BackLinkView, m_IsBackLinkViewDefault);
			SaveAttribute(element, "backLinkReset", m_BackLinkReset, m_IsBackLinkResetDefault);
			SaveAttribute(element, "forceEventActions", m_ForceEventActions, m_IsForceEventActionsDefault);
			SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);
			SaveAttribute(element, "templateSDObjectReference", m_TemplateSDObjectReference, m_IsTemplateSDObjectDefault);
			SaveAttribute(element, "displaySections", m_DisplaySections, m_IsDisplaySectionsDefault);
			SaveAttribute(element, "imagePosition", m_ImagePosition, m_IsImagePositionDefault);
			#endregion

			#region Save elements
			if (m_Parameters != null)
			{ //3 //4
				Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(subElement);
			} //3 //4
			if (m_Layouts != null)
			{ //3 //4
				Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children.AddNewElement("layouts");
				m_Layouts.SaveTo(subElement);
			} //3 //4
			if (m_Sections != null)
			{ //3 //4
				// The sections child is looked up with the indexer, not added with AddNewElement.
				// This relies on the reinitialized element already holding a "sections" child. The
				// other optional children are created here only when present.
				Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["sections"];
				m_Sections.SaveTo(subElement);
			} //3 //4
			if (m_Conditions != null)
			{ //3 //4
				Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children.AddNewElement("conditions");
				m_Conditions.SaveTo(subElement);
			} //3 //4
			if (m_Codes != null)
			{ //3 //4
				// The "codes" wrapper node is added only when there is at least one code. The loop
				// below looks that node up by name, which works only because it runs solely when
				// Count is greater than zero. An empty collection leaves no node in the stored
				// element.
				if (m_Codes.Count > 0)
				{ //5
					element.Children.AddNewElement("codes");
				} //5
				foreach (CodeElement subElementObject in Codes)
				{ //5 //6
					Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["codes"].Children.AddNewElement("code");
					subElementObject.SaveTo(subElement);
				} //6 //5
			} //3 //4
			if (m_Actions != null)
			{ //3 //4
				Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children.AddNewElement("actions");
				m_Actions.SaveTo(subElement);
			} //3 //4
			if (m_Confirms != null)
			{ //3 //4
				// The "confirms" node is created only for a non-empty collection, and the loop
				// relies on that node existing.
				if (m_Confirms.Count > 0)
				{ //5
					element.Children.AddNewElement("confirms");
				} //5
				foreach (ConfirmElement subElementObject in Confirms)
				{ //5 //6
					Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["confirms"].Children.AddNewElement("confirm");
					subElementObject.SaveTo(subElement);
				} //6 //5
			} //3 //4
			if (m_Variables != null)
			{ //3 //4
				// The "variables" node is created only when there are entries, so the lookup
				// inside the loop always finds it.
				if (m_Variables.Count > 0)
				{ //5
					element.Children.AddNewElement("variables");
				} //5
				foreach (VariableElement subElementObject in Variables)
				{ //5 //6
					Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["variables"].Children.AddNewElement("variable");
					subElementObject.SaveTo(subElement);
				} //6 //5
			} //3 //4
			if (m_Documentation != null)
			{ //3 //4
				// The "documentation" node is created only when there are entries, so the loop's
				// lookup always finds it.
				if (m_Documentation.Count > 0)
				{ //5
					element.Children.AddNewElement("documentation");
				} //5
				foreach (DocumentationContentElement subElementObject in Documentation)
				{ //5 //6
					Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["documentation"].Children.AddNewElement("content");
					subElementObject.SaveTo(subElement);
				} //6 //5
			} //3 //4
			if (m_Help != null)
			{ //3 //4
				// The "help" node is created only when there are paragraphs, so the loop's lookup
				// always finds it.
				if (m_Help.Count > 0)
				{ //5
					element.Children.AddNewElement("help");
				} //5
				foreach (HelpParagraphElement subElementObject in Help)
				{ //5 //6
					Artech.Packages.Patterns.Objects.PatternInstanceElement subElement = element.Children["help"].Children.AddNewElement("paragraph");
					subElementObject.SaveTo(subElement);
				} //6 //5
			} //3 //4
			#endregion

			// The path is refreshed after saving because element.Initialize rebuilt the stored
			// element. Lookups by path must use the value taken after the save.
			InternalPath = element.InternalPath;
			// This must stay the last step so that the child writes above also run with isDefault
			// computation suppressed.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Save an attribute if its value is not default. 
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{ //2 //3
			// A value is written only when it was explicitly set and is not null. Default values
			// stay absent from the stored element, so IsPropertyDefault reports them as default on
			// the next load. A template object that was explicitly cleared to null is set but not
			// default, yet it is still skipped here because its reference is null.
			if (!isAttDefault && attValue != null)
			{ //4
				element.Attributes[attName] = attValue;
			} //4
		} //3 //2
		#endregion

		//------------------------------------------------------------------------------
		/// <summary>
		/// Returns a deep copy of this object.
		/// </summary>
		public ViewElement Clone()
		{ //2 //3
			// The new ViewElement runs Initialize, so its collection children already exist and
			// its Parent is null. Its element name stays "<Unknown>" and its InternalPath stays
			// unset until it is saved. The clone cannot reach Instance until an owner assigns its
			// Parent.
			ViewElement clone = new ViewElement();

			#region Clone attributes
			// Copying goes through the public setters, so every attribute on the clone is marked
			// non-default, even one that was default on the source. Saving the clone therefore
			// writes every non-null attribute explicitly.
			clone.Caption = this.Caption;
			clone.Description = this.Description;
			clone.BackToSelection = this.BackToSelection;
			clone.MasterPage = this.MasterPage;
			clone.Theme = this.Theme;
			clone.SwitchTabOnError = this.SwitchTabOnError;
			clone.ShowProgramName = this.ShowProgramName;
			clone.IsMain = this.IsMain;
			clone.Type = this.Type;
			clone.EnterOnSwitchTab = this.EnterOnSwitchTab;
			clone.IsGXFlowTask = this.IsGXFlowTask;
			clone.BackLink = this.BackLink;
			clone.BackLinkView = this.BackLinkView;
			clone.BackLinkReset = this.BackLinkReset;
			clone.ForceEventActions = this.ForceEventActions;
			// Reading TemplateObject resolves a stored reference through Instance.Model. This
			// means a source that was loaded with a reference must be attached to an instance when
			// it is cloned. The setter then gives the clone a fresh reference and name built from
			// the resolved object.
			clone.TemplateObject = this.TemplateObject;
			clone.TemplateSDObject = this.TemplateSDObject;
			clone.DisplaySections = this.DisplaySections;
			clone.ImagePosition = this.ImagePosition;
			#endregion

			#region Clone elements
			if (this.Parameters != null)
			{ //4 //5 //6
				clone.Parameters = this.Parameters.Clone();
			} //4 //6 //5
			if (this.Layouts != null)
			{ //4 //5 //6
				clone.Layouts = this.Layouts.Clone();
			} //4 //6 //5
			// No null check is needed here, because Initialize always creates Sections and its
			// setter rejects null.
			clone.Sections = this.Sections.Clone();
			if (this.Conditions != null)
			{ //4 //5 //6
				clone.Conditions = this.Conditions.Clone();
			} //4 //6 //5
			foreach (CodeElement subElement in this.Codes)
			{ //4 //5
				clone.Codes.Add(subElement.Clone());
			} //5 //4
			if (this.Actions != null)
			{ //4 //5 //6
				clone.Actions = this.Actions.Clone();
			} //4 //6 //5
			foreach (ConfirmElement subElement in this.Confirms)
			{ //4 //5
				clone.Confirms.Add(subElement.Clone());
			} //5 //4
			foreach (VariableElement subElement in this.Variables)
			{ //4 //5
				clone.Variables.Add(subElement.Clone());
			} //5 //4
			foreach (DocumentationContentElement subElement in this.Documentation)
			{ //4 //5
				clone.Documentation.Add(subElement.Clone());
			} //5 //4
			foreach (HelpParagraphElement subElement in this.Help)
			{ //4 //5
				clone.Help.Add(subElement.Clone());
			} //5 //4
			#endregion

			return clone;
		} //3 //2

		//------------------------------------------------------------------------------
		/// <summary>
		/// Returns a deep copy of this object.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Returns a subelement given a path.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// The path list is consumed in place: each level removes the segments it handles, so
			// the caller's list is shortened. An empty path means the target is this element
			// itself.
			if (path.Count == 0)
			{
				// not a subelement, but a property
				return this;
			}

			// Use only the first item in the path
			string child;
			int childIndex;
			// Only the first segment is parsed here into a child name and an index. The rest of
			// the path is passed on to the child.
			PXWorkWithInstance.ParseChildPath(path[0], out child, out childIndex);
			path.RemoveAt(0);

			string subChild;
			int subIndex;
			switch (child)
			{
				case "parameters":
					// An optional child that is null yields null rather than an exception. This
					// keeps an absent child distinct from an unknown child name, which throws
					// below.
					return Parameters == null ? null : Parameters.GetElement(path);

				case "layouts":
					return Layouts == null ? null : Layouts.GetElement(path);

				case "sections":
					return Sections == null ? null : Sections.GetElement(path);

				case "conditions":
					return Conditions == null ? null : Conditions.GetElement(path);

				case "codes":
					// With no further segment, the whole collection is returned. Otherwise the
					// next segment must name the item kind "code", or an exception is thrown. An
					// index outside 0 to Count-1 returns null instead of throwing.
					if (path.Count > 0)
					{
						PXWorkWithInstance.ParseChildPath(path[0], out subChild, out subIndex);
						if (subChild != "code")
						{
							throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child + "/" + subChild, this.GetType()));
						}
						path.RemoveAt(0);
						if (Codes != null && subIndex >= 0 && subIndex < Codes.Count)
						{ //5
							return Codes[subIndex].GetElement(path);
						} //5
						return null;
					}
					return Codes;

				case "actions":
					return Actions == null ? null : Actions.GetElement(path);

				case "confirms":
					if (path.Count > 0)
					{
						// The next segment must be "confirm". An out-of-range index yields null,
						// and no further segment returns the whole collection.
						PXWorkWithInstance.ParseChildPath(path[0], out subChild, out subIndex);
						if (subChild != "confirm")
						{
							throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child + "/" + subChild, this.GetType()));
						}
						path.RemoveAt(0);
						if (Confirms != null && subIndex >= 0 && subIndex < Confirms.Count)
						{ //5
							return Confirms[subIndex].GetElement(path);
						} //5
						return null;
					}
					return Confirms;

				case "variables":
					if (path.Count > 0)
					{
						// The next segment must be "variable". An out-of-range index yields null,
						// and no further segment returns the whole collection.
						PXWorkWithInstance.ParseChildPath(path[0], out subChild, out subIndex);
						if (subChild != "variable")
						{
							throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child + "/" + subChild, this.GetType()));
						}
						path.RemoveAt(0);
						if (Variables != null && subIndex >= 0 && subIndex < Variables.Count)
						{ //5
							return Variables[subIndex].GetElement(path);
						} //5
						return null;
					}
					return Variables;

				case "documentation":
					if (path.Count > 0)
					{
						// The next segment must be "content". An out-of-range index yields null,
						// and no further segment returns the whole collection.
						PXWorkWithInstance.ParseChildPath(path[0], out subChild, out subIndex);
						if (subChild != "content")
						{
							throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child + "/" + subChild, this.GetType()));
						}
						path.RemoveAt(0);
						if (Documentation != null && subIndex >= 0 && subIndex < Documentation.Count)
						{ //5
							return Documentation[subIndex].GetElement(path);
						} //5
						return null;
					}
					return Documentation;

				case "help":
					if (path.Count > 0)
					{
						// The next segment must be "paragraph". An out-of-range index yields null,
						// and no further segment returns the whole collection.
						PXWorkWithInstance.ParseChildPath(path[0], out subChild, out subIndex);
						if (subChild != "paragraph")
						{
							throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child + "/" + subChild, this.GetType()));
						}
						path.RemoveAt(0);
						if (Help != null && subIndex >= 0 && subIndex < Help.Count)
						{ //5
							return Help[subIndex].GetElement(path);
						} //5
						return null;
					}
					return Help;
				default:
					// Any name not listed above is an error, unlike an absent optional child,
					// which returns null.
					throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", child, this.GetType()));
			} //5
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Returns the element's description
		/// </summary>
		public override string ToString()
		{ //2 //3
			// Description is empty unless it was set or loaded, so a fresh view prints as "View
			// ()".
			return string.Format(CultureInfo.CurrentCulture, "View ({0})", Description);
		} //3 //2
	} //2
} //1
