/*
 * Holds the settings of one variable in a parameter-request pattern instance and converts them to
 * and from a PatternInstanceElement tree. Each setting pairs a value field with an IsDefault flag:
 * Initialize fills in defaults with every flag true, each public setter clears its flag, LoadFrom
 * copies values and flags from the element's attributes, and SaveTo writes only settings whose
 * flag is false and whose value is non-null. Domain, based-on attribute and external object are
 * kept as KBObjectReference values and turned into objects lazily through the Parent chain's
 * Instance model, so Parent must be set before those getters resolve a reference. The link,
 * controlInfo, prompt, help and documentation children are owned by this object, reparented when
 * assigned, and loaded, saved, cloned and found by GetElement under the same child names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class VariableElement : IPXParameterRequestInstanceElement
    {
        #region Attributes

		/// <summary>
		/// Name of the pattern element this object was loaded from; it stays "&lt;Unknown&gt;" for
		/// objects that were built in code or cloned, because only LoadFrom assigns it.
		/// </summary>
		protected string m_ElementName;

        /// <summary>
        /// Each setting below is a value field followed by its IsDefault flag. The flag stays true
        /// until a setter or LoadFrom clears it, and SaveTo writes the value only when the flag is
        /// false.
        /// </summary>
        private string m_Name;
        private bool m_IsNameDefault;

        private string m_Description;
        private bool m_IsDescriptionDefault;

        private string m_DescriptionType;
        private bool m_IsDescriptionTypeDefault;

        /// <summary>
        /// Resolved Domain object, filled lazily from m_DomainReference by the Domain getter; the
        /// reference, not the object, is what SaveTo writes.
        /// </summary>
        private Domain m_Domain;
        private KBObjectReference m_DomainReference;
        private bool m_IsDomainDefault;

        /// <summary>
        /// Same cached-object-plus-reference pair as the domain fields, here for the attribute the
        /// variable is based on.
        /// </summary>
        private Artech.Genexus.Common.Objects.Attribute m_BasedOn;
        private KBObjectReference m_BasedOnReference;
        private bool m_IsBasedOnDefault;

        /// <summary>
        /// SDT is held as a plain string, unlike domain, based-on and external object, so no lookup
        /// in the model is involved.
        /// </summary>
        private string m_SDT;
        private bool m_IsSDTDefault;

        /// <summary>
        /// Cached external object plus the reference that is saved; resolved on first read like the
        /// domain.
        /// </summary>
        private ExternalObject m_ExternalObject;
        private KBObjectReference m_ExternalObjectReference;
        private bool m_IsExternalObjectDefault;

        private string m_DataType;
        private bool m_IsDataTypeDefault;

        private string m_Length;
        private bool m_IsLengthDefault;

        private string m_Decimals;
        private bool m_IsDecimalsDefault;

        private bool m_Signed;
        private bool m_IsSignedDefault;

        private bool m_Collection;
        private bool m_IsCollectionDefault;

        private string m_Dimension;
        private bool m_IsDimensionDefault;

        private string m_Rows;
        private bool m_IsRowsDefault;

        private string m_Columns;
        private bool m_IsColumnsDefault;

        private string m_LoadCode;
        private bool m_IsLoadCodeDefault;

        private bool m_Visible;
        private bool m_IsVisibleDefault;

        private string m_InvisibleProgrammingStyle;
        private bool m_IsInvisibleProgrammingStyleDefault;

        private string m_Format;
        private bool m_IsFormatDefault;

        private bool m_ReadOnly;
        private bool m_IsReadOnlyDefault;

        private bool m_IsPassword;
        private bool m_IsIsPasswordDefault;

        private string m_TooltipText;
        private bool m_IsTooltipTextDefault;

        private string m_TooltipTextType;
        private bool m_IsTooltipTextTypeDefault;

        private string m_Width;
        private bool m_IsWidthDefault;

        private string m_Height;
        private bool m_IsHeightDefault;

        /// <summary>
        /// Held as an int, so it always has a value; LoadFrom reads it with
        /// GetPropertyValue&lt;int&gt;.
        /// </summary>
        private int m_Extend;
        private bool m_IsExtendDefault;

        private string m_DescriptionPosition;
        private bool m_IsDescriptionPositionDefault;

        private string m_HorizontalAlignment;
        private bool m_IsHorizontalAlignmentDefault;

        private string m_VerticalAlignment;
        private bool m_IsVerticalAlignmentDefault;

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


		/// <summary>
		/// Optional child elements; null means the child is absent and SaveTo writes nothing for
		/// it.
		/// </summary>
		private LinkElement m_Link;
		private ControlInfoElement m_ControlInfo;
		private PromptElement m_Prompt;
		private HelpElement m_Help;
		/// <summary>
		/// Unlike the other children, documentation is created by Initialize and only ever replaced
		/// there, so it is non-null after construction.
		/// </summary>
		private DocumentationElement m_Documentation;


		/// <summary>
		/// Owning element; Instance, and therefore lazy resolution of the three references, goes
		/// through it.
		/// </summary>
		private IPXParameterRequestInstanceElement m_Parent;
		/// <summary>
		/// Path of the backing pattern element, refreshed by both LoadFrom and SaveTo.
		/// </summary>
		private string m_InternalPath;


        #endregion


		#region Constructors

        /// <summary>
        /// Initialize supplies every default, so a new object has all IsDefault flags true and
        /// SaveTo would write no attributes for it.
        /// </summary>
        public VariableElement()
        {
			Initialize();
        }

        public VariableElement(string name)
        {
            // Name is assigned through its setter, so the name is marked non-default and SaveTo
            // writes it, even when it is an empty string.
            Initialize();
            Name = name;
        }

		/// <summary>
		/// Resets every setting to its default and every flag to true, clears link, controlInfo,
		/// prompt and help, and replaces the documentation with a new empty one, dropping earlier
		/// contents. Parent and InternalPath are left as they are, which lets LoadFrom set
		/// InternalPath before calling this.
		/// </summary>
		public void Initialize()
        {
			m_ElementName = "<Unknown>";

            m_Name = "";
            m_IsNameDefault = true;

            m_Description = "";
            m_IsDescriptionDefault = true;

            m_DescriptionType = DescriptionTypeValue.Constant;
            m_IsDescriptionTypeDefault = true;

            m_Domain = null;
            m_DomainReference = null;
            m_IsDomainDefault = true;

            m_BasedOn = null;
            m_BasedOnReference = null;
            m_IsBasedOnDefault = true;

            m_SDT = null;
            m_IsSDTDefault = true;

            m_ExternalObject = null;
            m_ExternalObjectReference = null;
            m_IsExternalObjectDefault = true;

            m_DataType = DataTypeValue.Other;
            m_IsDataTypeDefault = true;

            m_Length = ""; // Empty for N/A
            m_IsLengthDefault = true;

            m_Decimals = ""; // Empty for N/A
            m_IsDecimalsDefault = true;

            m_Signed = false;
            m_IsSignedDefault = true;

            m_Collection = false;
            m_IsCollectionDefault = true;

            m_Dimension = DimensionValue.Scalar;
            m_IsDimensionDefault = true;

            m_Rows = ""; // Empty for N/A
            m_IsRowsDefault = true;

            m_Columns = ""; // Empty for N/A
            m_IsColumnsDefault = true;

            m_LoadCode = ""; // Empty for N/A
            m_IsLoadCodeDefault = true;

            m_Visible = true;
            m_IsVisibleDefault = true;

            m_InvisibleProgrammingStyle = InvisibleProgrammingStyleValue.GeneXus;
            m_IsInvisibleProgrammingStyleDefault = true;

            m_Format = FormatValue.Default;
            m_IsFormatDefault = true;

            m_ReadOnly = false;
            m_IsReadOnlyDefault = true;

            m_IsPassword = false;
            m_IsIsPasswordDefault = true;

            m_TooltipText = "";
            m_IsTooltipTextDefault = true;

            m_TooltipTextType = TooltipTextTypeValue.Constant;
            m_IsTooltipTextTypeDefault = true;

            m_Width = ""; // Empty for N/A
            m_IsWidthDefault = true;

            m_Height = ""; // Empty for N/A
            m_IsHeightDefault = true;

            m_Extend = 0; // 0 for N/A
            m_IsExtendDefault = true;

            m_DescriptionPosition = DescriptionPositionValue.Default;
            m_IsDescriptionPositionDefault = true;

            m_HorizontalAlignment = HorizontalAlignmentValue.Default;
            m_IsHorizontalAlignmentDefault = true;

            m_VerticalAlignment = VerticalAlignmentValue.Default;
            m_IsVerticalAlignmentDefault = true;

            m_Picture = ""; // Empty for N/A
            m_IsPictureDefault = true;

            // Left null rather than empty, so SaveAttribute skips it even after it is marked
            // non-default, unless a non-null value is assigned.
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;

            m_AttributeCellThemeClass = ""; // Empty for N/A
            m_IsAttributeCellThemeClassDefault = true;

            m_LabelThemeClass = ""; // Empty for N/A
            m_IsLabelThemeClassDefault = true;

            m_LabelCellThemeClass = ""; // Empty for N/A
            m_IsLabelCellThemeClassDefault = true;


            m_Link = null;
            m_ControlInfo = null;
            m_Prompt = null;
            m_Help = null;
            // The documentation child is always wired to this object with the element name
            // "documentation", matching the child name SaveTo and LoadFrom use.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
		}

		#endregion


		#region Basic properties

		/// <summary>
		/// Delegates up the parent chain, so reading this with no Parent set fails with a
		/// NullReferenceException; Clone results and objects built in code have no Parent until one
		/// is assigned.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		/// <summary>
		/// The setter is internal, so only code in this assembly attaches a variable to its owner.
		/// </summary>
		public IPXParameterRequestInstanceElement Parent 
		{ 
			get { return m_Parent; } 
			internal set { m_Parent = value; } 
		}
	
		/// <summary>
		/// Explicit interface implementation exposing the same parent read-only.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent 
		{ 
			get { return this.Parent; } 
		}

		/// <summary>
		/// Read-only view of m_ElementName, set only from the loaded element's name.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		#endregion


        #region Element attributes

        /// <summary>
        /// Every setter in this region stores the value and marks it non-default, even if the value
        /// equals the default. For example, Visible = true on a new object leaves the value
        /// unchanged but makes SaveTo write "visible" as true.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }

        public string DescriptionType
        {
            get { return m_DescriptionType; }
            set
            {
                m_DescriptionType = value;
                m_IsDescriptionTypeDefault = false;
            }
        }

        /// <summary>
        /// On the first read after LoadFrom only the reference is known, so the getter asks it for
        /// the object in Instance.Model and caches it. Later reads return the cached object without
        /// consulting the reference again. If the lookup yields null, nothing is cached and the
        /// next read tries again.
        /// </summary>
        public Domain Domain
        {
            get
            {
                if ((m_Domain == null) && (m_DomainReference != null))
                    m_Domain = (Domain)m_DomainReference.GetKBObject(Instance.Model);
                return m_Domain;
            }
            // Setting an object also rebuilds the reference that SaveTo writes; setting null
            // clears both, so SaveAttribute skips the domain even though its flag is now false.
            set
            {
                m_Domain = value;
                m_DomainReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsDomainDefault = false;
            }
        }

        /// <summary>
        /// Goes through the Domain getter, so it may trigger the lazy lookup; it returns null when
        /// there is no domain or the reference does not resolve.
        /// </summary>
        public string DomainName
        {
            get
            {
                if (Domain == null)
                    return null;
                else
                    return Domain.Name;
            }
        }

        /// <summary>
        /// Same lazy rule as Domain: the reference is resolved through Instance.Model on first read
        /// and cached, and setting null clears object and reference together.
        /// </summary>
        public Artech.Genexus.Common.Objects.Attribute BasedOn
        {
            get
            {
                if ((m_BasedOn == null) && (m_BasedOnReference != null))
                    m_BasedOn = (Artech.Genexus.Common.Objects.Attribute)m_BasedOnReference.GetKBObject(Instance.Model);
                return m_BasedOn;
            }
            set
            {
                m_BasedOn = value;
                m_BasedOnReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsBasedOnDefault = false;
            }
        }

        /// <summary>
        /// Null when no attribute is set or the reference resolves to nothing.
        /// </summary>
        public string BasedOnName
        {
            get
            {
                if (BasedOn == null)
                    return null;
                else
                    return BasedOn.Name;
            }
        }

        public string SDT
        {
            get { return m_SDT; }
            set
            {
                m_SDT = value;
                m_IsSDTDefault = false;
            }
        }

        /// <summary>
        /// Resolved lazily from its reference like Domain; the cast fails with an
        /// InvalidCastException if the reference points at an object of another kind.
        /// </summary>
        public ExternalObject ExternalObject
        {
            get
            {
                if ((m_ExternalObject == null) && (m_ExternalObjectReference != null))
                    m_ExternalObject = (ExternalObject)m_ExternalObjectReference.GetKBObject(Instance.Model);
                return m_ExternalObject;
            }
            set
            {
                m_ExternalObject = value;
                m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsExternalObjectDefault = false;
            }
        }

        /// <summary>
        /// Null when no external object is set or the reference does not resolve.
        /// </summary>
        public string ExternalObjectName
        {
            get
            {
                if (ExternalObject == null)
                    return null;
                else
                    return ExternalObject.Name;
            }
        }

        /// <summary>
        /// Intended values are the DataTypeValue constants, but the setter stores any string as
        /// given.
        /// </summary>
        public string DataType
        {
            get { return m_DataType; }
            set
            {
                m_DataType = value;
                m_IsDataTypeDefault = false;
            }
        }

        /// <summary>
        /// Length, Decimals, Rows, Columns, Width and Height are kept as strings and are not parsed
        /// or range-checked here.
        /// </summary>
        public string Length
        {
            get { return m_Length; }
            set
            {
                m_Length = value;
                m_IsLengthDefault = false;
            }
        }

        public string Decimals
        {
            get { return m_Decimals; }
            set
            {
                m_Decimals = value;
                m_IsDecimalsDefault = false;
            }
        }

        public bool Signed
        {
            get { return m_Signed; }
            set
            {
                m_Signed = value;
                m_IsSignedDefault = false;
            }
        }

        public bool Collection
        {
            get { return m_Collection; }
            set
            {
                m_Collection = value;
                m_IsCollectionDefault = false;
            }
        }

        /// <summary>
        /// Intended values are the DimensionValue constants; the default set by Initialize is
        /// Scalar.
        /// </summary>
        public string Dimension
        {
            get { return m_Dimension; }
            set
            {
                m_Dimension = value;
                m_IsDimensionDefault = false;
            }
        }

        public string Rows
        {
            get { return m_Rows; }
            set
            {
                m_Rows = value;
                m_IsRowsDefault = false;
            }
        }

        public string Columns
        {
            get { return m_Columns; }
            set
            {
                m_Columns = value;
                m_IsColumnsDefault = false;
            }
        }

        public string LoadCode
        {
            get { return m_LoadCode; }
            set
            {
                m_LoadCode = value;
                m_IsLoadCodeDefault = false;
            }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                m_Visible = value;
                m_IsVisibleDefault = false;
            }
        }

        public string InvisibleProgrammingStyle
        {
            get { return m_InvisibleProgrammingStyle; }
            set
            {
                m_InvisibleProgrammingStyle = value;
                m_IsInvisibleProgrammingStyleDefault = false;
            }
        }

        public string Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                m_IsFormatDefault = false;
            }
        }

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                m_ReadOnly = value;
                m_IsReadOnlyDefault = false;
            }
        }

        public bool IsPassword
        {
            get { return m_IsPassword; }
            set
            {
                m_IsPassword = value;
                m_IsIsPasswordDefault = false;
            }
        }

        public string TooltipText
        {
            get { return m_TooltipText; }
            set
            {
                m_TooltipText = value;
                m_IsTooltipTextDefault = false;
            }
        }

        public string TooltipTextType
        {
            get { return m_TooltipTextType; }
            set
            {
                m_TooltipTextType = value;
                m_IsTooltipTextTypeDefault = false;
            }
        }

        public string Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                m_IsWidthDefault = false;
            }
        }

        public string Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            }
        }

        /// <summary>
        /// A plain int: assigning 0 still marks it non-default, and SaveTo then writes 0, because a
        /// boxed int is never null.
        /// </summary>
        public int Extend
        {
            get { return m_Extend; }
            set
            {
                m_Extend = value;
                m_IsExtendDefault = false;
            }
        }

        public string DescriptionPosition
        {
            get { return m_DescriptionPosition; }
            set
            {
                m_DescriptionPosition = value;
                m_IsDescriptionPositionDefault = false;
            }
        }

        public string HorizontalAlignment
        {
            get { return m_HorizontalAlignment; }
            set
            {
                m_HorizontalAlignment = value;
                m_IsHorizontalAlignmentDefault = false;
            }
        }

        public string VerticalAlignment
        {
            get { return m_VerticalAlignment; }
            set
            {
                m_VerticalAlignment = value;
                m_IsVerticalAlignmentDefault = false;
            }
        }

        public string Picture
        {
            get { return m_Picture; }
            set
            {
                m_Picture = value;
                m_IsPictureDefault = false;
            }
        }

        /// <summary>
        /// ThemeClass defaults to null, unlike the other class-name settings, which default to
        /// empty strings.
        /// </summary>
        public string ThemeClass
        {
            get { return m_ThemeClass; }
            set
            {
                m_ThemeClass = value;
                m_IsThemeClassDefault = false;
            }
        }

        public string AttributeCellThemeClass
        {
            get { return m_AttributeCellThemeClass; }
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }

        public string LabelThemeClass
        {
            get { return m_LabelThemeClass; }
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }

        public string LabelCellThemeClass
        {
            get { return m_LabelCellThemeClass; }
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }


		/// <summary>
		/// Assigning null removes the link; a non-null link is reparented to this variable so its
		/// own lookups go through this object.
		/// </summary>
		public LinkElement Link
		{
			get { return m_Link; }
			set 
			{
				m_Link = value;
				if (m_Link != null)
					m_Link.Parent = this;
			}
		}

		/// <summary>
		/// The assigned element is reparented to this variable, the same as for prompt and help
		/// below.
		/// </summary>
		public ControlInfoElement ControlInfo
		{
			get { return m_ControlInfo; }
			set 
			{
				m_ControlInfo = value;
				m_ControlInfo.Parent = this;
			}
		}

		public PromptElement Prompt
		{
			get { return m_Prompt; }
			set 
			{
				m_Prompt = value;
				m_Prompt.Parent = this;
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


        /// <summary>
        /// No setter: callers change the documentation by adding or removing contents, and only
        /// Initialize swaps in a new instance.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }


        /// <summary>
        /// Appends a fresh, empty content at the end and returns it for the caller to fill. Its
        /// index is then Count - 1, which is the index GetElement uses to reach it.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement documentationContent = new DocumentationContentElement();
            m_Documentation.Add(documentationContent);
            return documentationContent;
        }


		/// <summary>
		/// Set from the backing element on load and save; Clone does not copy it.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}


		#endregion

		#region Loading

		/// <summary>
		/// Replaces this object's whole state with what the element holds: values and flags come
		/// from its attributes, child objects from its children. The element must be of type
		/// "Variable".
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Recorded before Initialize, which does not touch m_InternalPath, so the path
			// survives the reset below.
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Guards against loading from an element built for another kind of pattern node.
			if (element.Type != "Variable")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Variable"));
			}

			// Clears children and documentation, so only the children present in the element exist
			// afterwards.
			Initialize();

			// Remembers which element this came from; SaveTo does not use it.
			m_ElementName = element.Name;

            // Each setting copies both the stored value and whether the element still holds it at
            // its default, so a later SaveTo writes back only what was explicitly set.
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

            m_DescriptionType = element.Attributes.GetPropertyValue<string>("descriptionType");
            m_IsDescriptionTypeDefault = element.Attributes.IsPropertyDefault("descriptionType");

            // Only the reference is loaded, and the cached Domain stays null from Initialize, so
            // the object is looked up on the first read of the Domain property.
            m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("domainReference");
            m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");

            m_BasedOnReference = element.Attributes.GetPropertyValue<KBObjectReference>("basedOnReference");
            m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("basedOn");

            m_SDT = element.Attributes.GetPropertyValue<string>("SDT");
            m_IsSDTDefault = element.Attributes.IsPropertyDefault("SDT");

            m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
            m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");

            m_DataType = element.Attributes.GetPropertyValue<string>("dataType");
            m_IsDataTypeDefault = element.Attributes.IsPropertyDefault("dataType");

            m_Length = element.Attributes.GetPropertyValue<string>("length");
            m_IsLengthDefault = element.Attributes.IsPropertyDefault("length");

            m_Decimals = element.Attributes.GetPropertyValue<string>("decimals");
            m_IsDecimalsDefault = element.Attributes.IsPropertyDefault("decimals");

            m_Signed = element.Attributes.GetPropertyValue<bool>("signed");
            m_IsSignedDefault = element.Attributes.IsPropertyDefault("signed");

            m_Collection = element.Attributes.GetPropertyValue<bool>("collection");
            m_IsCollectionDefault = element.Attributes.IsPropertyDefault("collection");

            m_Dimension = element.Attributes.GetPropertyValue<string>("dimension");
            m_IsDimensionDefault = element.Attributes.IsPropertyDefault("dimension");

            m_Rows = element.Attributes.GetPropertyValue<string>("rows");
            m_IsRowsDefault = element.Attributes.IsPropertyDefault("rows");

            m_Columns = element.Attributes.GetPropertyValue<string>("columns");
            m_IsColumnsDefault = element.Attributes.IsPropertyDefault("columns");

            m_LoadCode = element.Attributes.GetPropertyValue<string>("loadCode");
            m_IsLoadCodeDefault = element.Attributes.IsPropertyDefault("loadCode");

            m_Visible = element.Attributes.GetPropertyValue<bool>("visible");
            m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");

            m_InvisibleProgrammingStyle = element.Attributes.GetPropertyValue<string>("invisibleProgrammingStyle");
            m_IsInvisibleProgrammingStyleDefault = element.Attributes.IsPropertyDefault("invisibleProgrammingStyle");

            m_Format = element.Attributes.GetPropertyValue<string>("format");
            m_IsFormatDefault = element.Attributes.IsPropertyDefault("format");

            m_ReadOnly = element.Attributes.GetPropertyValue<bool>("readOnly");
            m_IsReadOnlyDefault = element.Attributes.IsPropertyDefault("readOnly");

            m_IsPassword = element.Attributes.GetPropertyValue<bool>("isPassword");
            m_IsIsPasswordDefault = element.Attributes.IsPropertyDefault("isPassword");

            m_TooltipText = element.Attributes.GetPropertyValue<string>("tooltipText");
            m_IsTooltipTextDefault = element.Attributes.IsPropertyDefault("tooltipText");

            m_TooltipTextType = element.Attributes.GetPropertyValue<string>("tooltipTextType");
            m_IsTooltipTextTypeDefault = element.Attributes.IsPropertyDefault("tooltipTextType");

            m_Width = element.Attributes.GetPropertyValue<string>("width");
            m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");

            m_Height = element.Attributes.GetPropertyValue<string>("height");
            m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

            m_Extend = element.Attributes.GetPropertyValue<int>("extend");
            m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");

            m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");

            m_HorizontalAlignment = element.Attributes.GetPropertyValue<string>("horizontalAlignment");
            m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");

            m_VerticalAlignment = element.Attributes.GetPropertyValue<string>("verticalAlignment");
            m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");

            m_Picture = element.Attributes.GetPropertyValue<string>("picture");
            m_IsPictureDefault = element.Attributes.IsPropertyDefault("picture");

            m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

            m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");

            m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");

            m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");


			// Children are matched by name; other names are ignored. A repeated name replaces the
			// earlier one, because each case assigns the property again.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "link":
						// Each child is loaded first and then assigned through its property, whose
						// setter makes this variable its parent.
						LinkElement link = new LinkElement();
						link.LoadFrom(childElement);
						Link = link;
						break;
					case "controlInfo":
						ControlInfoElement controlInfo = new ControlInfoElement();
						controlInfo.LoadFrom(childElement);
						ControlInfo = controlInfo;
						break;
					case "prompt":
						PromptElement prompt = new PromptElement();
						prompt.LoadFrom(childElement);
						Prompt = prompt;
						break;
					case "help":
						HelpElement help = new HelpElement();
						help.LoadFrom(childElement);
						Help = help;
						break;
					// Each grandchild becomes a DocumentationContentElement appended in order;
					// their names are not checked here.
					case "documentation":
						foreach (PatternInstanceElement childChildElement in childElement.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(childChildElement);
							Documentation.Add(documentationContent);
						}
						break;
				 }
			}
		}

		#endregion

		#region Saving

		/// <summary>
		/// Rebuilds the element from this object: attributes for non-default settings, then one
		/// child per present sub-element, then documentation contents. The element must be of type
		/// "Variable".
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
        {
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "Variable")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Variable"));
			}


			// Called first, so writing starts from the element's initial state before any
			// attribute or child is added.
			element.Initialize();

			// Set silently at the start and reset silently at the end, so the element carries this
			// flag only while the attributes and children are being written.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);


            // Each call writes only if the setting is non-default and non-null; a setting left at
            // its default is absent from the element, and LoadFrom then sees it as default again.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "descriptionType", m_DescriptionType, m_IsDescriptionTypeDefault);
            // References, not resolved objects, are saved; an object assigned through the Domain,
            // BasedOn or ExternalObject setter already has its reference built.
            SaveAttribute(element, "domainReference", m_DomainReference, m_IsDomainDefault);
            SaveAttribute(element, "basedOnReference", m_BasedOnReference, m_IsBasedOnDefault);
            SaveAttribute(element, "SDT", m_SDT, m_IsSDTDefault);
            SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
            SaveAttribute(element, "dataType", m_DataType, m_IsDataTypeDefault);
            SaveAttribute(element, "length", m_Length, m_IsLengthDefault);
            SaveAttribute(element, "decimals", m_Decimals, m_IsDecimalsDefault);
            SaveAttribute(element, "signed", m_Signed, m_IsSignedDefault);
            SaveAttribute(element, "collection", m_Collection, m_IsCollectionDefault);
            SaveAttribute(element, "dimension", m_Dimension, m_IsDimensionDefault);
            SaveAttribute(element, "rows", m_Rows, m_IsRowsDefault);
            SaveAttribute(element, "columns", m_Columns, m_IsColumnsDefault);
            SaveAttribute(element, "loadCode", m_LoadCode, m_IsLoadCodeDefault);
            SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);
            SaveAttribute(element, "invisibleProgrammingStyle", m_InvisibleProgrammingStyle, m_IsInvisibleProgrammingStyleDefault);
            SaveAttribute(element, "format", m_Format, m_IsFormatDefault);
            SaveAttribute(element, "readOnly", m_ReadOnly, m_IsReadOnlyDefault);
            SaveAttribute(element, "isPassword", m_IsPassword, m_IsIsPasswordDefault);
            SaveAttribute(element, "tooltipText", m_TooltipText, m_IsTooltipTextDefault);
            SaveAttribute(element, "tooltipTextType", m_TooltipTextType, m_IsTooltipTextTypeDefault);
            SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
            SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
            SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
            SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
            SaveAttribute(element, "horizontalAlignment", m_HorizontalAlignment, m_IsHorizontalAlignmentDefault);
            SaveAttribute(element, "verticalAlignment", m_VerticalAlignment, m_IsVerticalAlignmentDefault);
            SaveAttribute(element, "picture", m_Picture, m_IsPictureDefault);
            SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
            SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
            SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
            SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);


			// Each present child is added under the same name LoadFrom switches on, so a save
			// followed by a load restores it.
			if (m_Link != null)
			{
				PatternInstanceElement linkElement = element.Children.AddNewElement("link");
				m_Link.SaveTo(linkElement);
			}

			if (m_ControlInfo != null)
			{
				PatternInstanceElement controlInfoElement = element.Children.AddNewElement("controlInfo");
				m_ControlInfo.SaveTo(controlInfoElement);
			}

			if (m_Prompt != null)
			{
				PatternInstanceElement promptElement = element.Children.AddNewElement("prompt");
				m_Prompt.SaveTo(promptElement);
			}

			if (m_Help != null)
			{
				PatternInstanceElement helpElement = element.Children.AddNewElement("help");
				m_Help.SaveTo(helpElement);
			}

			// An empty documentation writes no "documentation" child at all; LoadFrom then keeps
			// the fresh empty one from Initialize, giving the same result.
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
                    element.Children.AddNewElement("documentation");
					foreach (DocumentationContentElement documentationContent in this.Documentation)
					{
						// All contents go under the single "documentation" child, each named
						// "content", the child type GetElement requires under documentation.
						PatternInstanceElement documentationContentElement = element.Children["documentation"].Children.AddNewElement("content");
						documentationContent.SaveTo(documentationContentElement);
					}
				}
			}


			// Refreshed after writing, so InternalPath matches the element this object was last
			// saved to.
			InternalPath = element.InternalPath;

			// Clears the serializing marker set at the start.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips default or null values. For example, Signed = false after its setter is written
		/// because the boxed false is non-null; ThemeClass left at null is skipped; Domain set to
		/// null is skipped because its reference is null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null) element.Attributes[attName] = attValue;
		}
			
		#endregion

		#region Clone

		/// <summary>
		/// Builds a deep copy through the public setters, so every IsDefault flag of the copy is
		/// false and a later SaveTo of the copy writes every non-null setting, defaults included.
		/// Parent, InternalPath and ElementName are not copied; the copy has no parent and the
		/// element name "&lt;Unknown&gt;".
		/// </summary>
		public VariableElement Clone()
		{
            VariableElement variable = new VariableElement();
            variable.Name = this.Name;
            variable.Description = this.Description;
            variable.DescriptionType = this.DescriptionType;
            // Reading this.Domain resolves a still-unresolved reference, which needs this object's
            // Parent; the copy gets the object and builds its own reference from it.
            variable.Domain = this.Domain;
            variable.BasedOn = this.BasedOn;
            variable.SDT = this.SDT;
            variable.ExternalObject = this.ExternalObject;
            variable.DataType = this.DataType;
            variable.Length = this.Length;
            variable.Decimals = this.Decimals;
            variable.Signed = this.Signed;
            variable.Collection = this.Collection;
            variable.Dimension = this.Dimension;
            variable.Rows = this.Rows;
            variable.Columns = this.Columns;
            variable.LoadCode = this.LoadCode;
            variable.Visible = this.Visible;
            variable.InvisibleProgrammingStyle = this.InvisibleProgrammingStyle;
            variable.Format = this.Format;
            variable.ReadOnly = this.ReadOnly;
            variable.IsPassword = this.IsPassword;
            variable.TooltipText = this.TooltipText;
            variable.TooltipTextType = this.TooltipTextType;
            variable.Width = this.Width;
            variable.Height = this.Height;
            variable.Extend = this.Extend;
            variable.DescriptionPosition = this.DescriptionPosition;
            variable.HorizontalAlignment = this.HorizontalAlignment;
            variable.VerticalAlignment = this.VerticalAlignment;
            variable.Picture = this.Picture;
            variable.ThemeClass = this.ThemeClass;
            variable.AttributeCellThemeClass = this.AttributeCellThemeClass;
            variable.LabelThemeClass = this.LabelThemeClass;
            variable.LabelCellThemeClass = this.LabelCellThemeClass;

            // Child elements are cloned, not shared, and the setters reparent each clone to the
            // copy.
            if (this.Link != null)
                variable.Link = this.Link.Clone();

            if (this.ControlInfo != null)
                variable.ControlInfo = this.ControlInfo.Clone();

            if (this.Prompt != null)
                variable.Prompt = this.Prompt.Clone();

            if (this.Help != null)
                variable.Help = this.Help.Clone();

			// Documentation contents are cloned in order into the copy's own documentation created
			// by its constructor.
			foreach (DocumentationContentElement childDocumentationContent in this.Documentation)
			{
				variable.Documentation.Add(childDocumentationContent.Clone());
			}

			return variable;
		}

		/// <summary>
		/// Explicit interface form that returns the same typed clone.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion


		#region Element Searching

		/// <summary>
		/// Walks a path of child segments from this variable and returns the addressed object, or
		/// null when an optional child along the way is absent. The list is consumed as it goes, so
		/// the caller's list is shorter afterwards.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// An empty path addresses this variable itself and ends the recursion from a parent's
			// GetElement.
			if (path.Count == 0) return this;

			string childType;
			int childIndex;
			// Splits the first segment into a child type and an index; the index matters only
			// under documentation.
			PXParameterRequestInstance.ParseChildPath(path[0], out childType, out childIndex);


			// Dropped before delegating, so each child sees only the rest of the path.
			path.RemoveAt(0);
			
			switch(childType)
			{
				case "link":
					{
						// A missing link, controlInfo, prompt or help leaves the switch and
						// returns null instead of throwing.
						if (this.Link != null) return this.Link.GetElement(path);
						break;
					}
				case "controlInfo":
					{
						if (this.ControlInfo != null) return this.ControlInfo.GetElement(path);
						break;
					}
				case "prompt":
					{
						if (this.Prompt != null) return this.Prompt.GetElement(path);
						break;
					}
				case "help":
					{
						if (this.Help != null) return this.Help.GetElement(path);
						break;
					}
				case "documentation":
					{
						// A path that ends at "documentation" returns the documentation collection
						// itself.
						if (path.Count == 0) return this.Documentation;

						string childChildType;
						int childChildIndex;
						PXParameterRequestInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);

						// Under documentation only "content" segments are valid; any other type
						// throws with the combined path in the message.
						if (childChildType != "content") throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, this.GetType()));

						path.RemoveAt(0);

						// The index is bounds-checked: with two contents, index 1 continues into
						// the second content, while index 2 or a negative index returns null.
						if (this.Documentation != null && childChildIndex >= 0 && childChildIndex < this.Documentation.Count) return this.Documentation[childChildIndex].GetElement(path);
						break;
					}
				default:
					{
						// An unknown child type throws rather than returning null, unlike an
						// absent known child.
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType, this.GetType()));
					}
			}

			return null;
		}
		
		#endregion

		
		#region Static elements

        /// <summary>
        /// Values DataType is meant to hold; Other is the default set by Initialize.
        /// </summary>
        public static class DataTypeValue
        {
            public const string Other = "<other>";
            public const string Bitmap = "Bitmap";
            public const string Blob = "Blob";
            public const string Boolean = "Boolean";
            public const string Character = "Character";
            public const string Date = "Date";
            public const string DateTime = "DateTime";
            public const string LongVarchar = "Long Varchar";
            public const string Numeric = "Numeric";
            public const string VarChar = "VarChar";
        }

        /// <summary>
        /// Values for DescriptionPosition; Default is what Initialize assigns.
        /// </summary>
        public static class DescriptionPositionValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Top = "Top";
        }

        /// <summary>
        /// Tells whether Description holds literal text or names a variable; Initialize picks
        /// Constant.
        /// </summary>
        public static class DescriptionTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary>
        /// Values for Dimension; Initialize picks Scalar.
        /// </summary>
        public static class DimensionValue
        {
            public const string Matrix = "Matrix";
            public const string Scalar = "Scalar";
            public const string Vector = "Vector";
        }

        /// <summary>
        /// Values for Format; Initialize picks Default.
        /// </summary>
        public static class FormatValue
        {
            public const string Default = "<default>";
            public const string Text = "Text";
            public const string HTML = "HTML";
            public const string RawHTML = "Raw HTML";
            public const string TextWithMeaningfulSpaces = "Text with meaningful spaces";
        }

        /// <summary>
        /// Values for HorizontalAlignment; Initialize picks Default.
        /// </summary>
        public static class HorizontalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Center = "Center";
            public const string Right = "Right";
        }

        /// <summary>
        /// Values for InvisibleProgrammingStyle; Initialize picks GeneXus.
        /// </summary>
        public static class InvisibleProgrammingStyleValue
        {
            public const string GeneXus = "GeneXus";
            public const string PXTools = "PXTools";
        }

        /// <summary>
        /// Same choice as DescriptionTypeValue, applied to TooltipText.
        /// </summary>
        public static class TooltipTextTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary>
        /// Values for VerticalAlignment; Initialize picks Default.
        /// </summary>
        public static class VerticalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Top = "Top";
            public const string Middle = "Middle";
            public const string Bottom = "Bottom";
        }

        #endregion


        /// <summary>
        /// Shows the variable by its name; a null Name gives an empty string, because string.Format
        /// formats a null argument as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Name);
        }
	}
}
