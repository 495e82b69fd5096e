/*
 * Holds the settings of one Attribute element of a PXParameterRequest pattern instance as typed
 * fields, each paired with a flag that records whether the value is still the default. LoadFrom
 * fills the fields from a PatternInstanceElement whose Type is "Attribute" and builds the link,
 * controlInfo, help and documentation children from it. SaveTo writes back only the values whose
 * flag says they were set, then writes those children. The attribute and domain objects are held
 * as KBObjectReference values and resolved lazily against the owning instance's model, which is
 * reached through the Parent chain. GetElement follows a list of child path segments down to a
 * nested element, and Clone copies values through the public setters.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Properties;
using  Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Every public setter on this class clears the matching default flag, so assigning a value
    /// equal to the default still makes SaveTo write it.
    /// </summary>
    public class AttributeElement : IPXParameterRequestInstanceElement
    {
        /// <summary>
        /// Name of the pattern element this object was loaded from; Initialize sets it to
        /// "&lt;Unknown&gt;" and only LoadFrom replaces it.
        /// </summary>
        protected String m_ElementName;
        /// <summary>
        /// Cached attribute object; after LoadFrom only m_NameReference is known, and the Name
        /// getter fills this field on first read.
        /// </summary>
        private Artech.Genexus.Common.Objects.Attribute m_Name;
        /// <summary>
        /// Serializable form of the attribute; this field, not m_Name, is what LoadFrom reads and
        /// SaveTo writes under "nameReference".
        /// </summary>
        private KBObjectReference m_NameReference;
        /// <summary>
        /// Each m_Is...Default flag pairs with the field before it: true means the value was never
        /// set explicitly, and SaveAttribute then leaves that property out of the saved element.
        /// </summary>
        private Boolean m_IsNameDefault;
        private String m_Description;
        private Boolean m_IsDescriptionDefault;
        private Boolean m_Visible;
        private Boolean m_IsVisibleDefault;
        private String m_InvisibleProgrammingStyle;
        private Boolean m_IsInvisibleProgrammingStyleDefault;
        private String m_Format;
        private Boolean m_IsFormatDefault;
        private Boolean m_IsPassword;
        private Boolean m_IsIsPasswordDefault;
        private String m_TooltipText;
        private Boolean m_IsTooltipTextDefault;
        private String m_TooltipTextType;
        private Boolean m_IsTooltipTextTypeDefault;
        private String m_Width;
        private Boolean m_IsWidthDefault;
        private String m_Height;
        private Boolean m_IsHeightDefault;
        private Int32 m_Extend;
        private Boolean m_IsExtendDefault;
        private String m_DescriptionPosition;
        private Boolean m_IsDescriptionPositionDefault;
        private String m_HorizontalAlignment;
        private Boolean m_IsHorizontalAlignmentDefault;
        private String m_VerticalAlignment;
        private Boolean m_IsVerticalAlignmentDefault;
        private String m_ThemeClass;
        private Boolean m_IsThemeClassDefault;
        private String m_AttributeCellThemeClass;
        private Boolean m_IsAttributeCellThemeClassDefault;
        private String m_LabelThemeClass;
        private Boolean m_IsLabelThemeClassDefault;
        private String m_LabelCellThemeClass;
        private Boolean m_IsLabelCellThemeClassDefault;
        private String m_Default;
        private Boolean m_IsDefaultDefault;
        private Boolean m_AllValue;
        private Boolean m_IsAllValueDefault;
        /// <summary>
        /// Cached domain object, resolved from m_DomainReference in the same way as m_Name.
        /// </summary>
        private Artech.Genexus.Common.Objects.Domain m_Domain;
        private KBObjectReference m_DomainReference;
        private Boolean m_IsDomainDefault;
        /// <summary>
        /// Optional child elements: null means the child is absent, and SaveTo writes no child
        /// element for it.
        /// </summary>
        private LinkElement m_Link;
        private ControlInfoElement m_ControlInfo;
        private HelpElement m_Help;
        /// <summary>
        /// Unlike the other children, Initialize always creates this collection, so it is never
        /// null after construction or a load.
        /// </summary>
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Owning element; Instance dereferences it, so it must be set before Instance, or Name and
        /// Domain on a loaded element, are read.
        /// </summary>
        private IPXParameterRequestInstanceElement m_Parent;
        /// <summary>
        /// Path of the backing PatternInstanceElement, copied on each LoadFrom and SaveTo.
        /// </summary>
        private String m_InternalPath;
        public AttributeElement()
        {
            Initialize();
        }

        /// <summary>
        /// Assigning through the Name property also stores a KBObjectReference and clears the
        /// name's default flag.
        /// </summary>
        public AttributeElement(Artech.Genexus.Common.Objects.Attribute name)
        {
            Initialize();
            this.Name = name;
        }

        /// <summary>
        /// Resets every value to its default and every flag to true, drops the link, controlInfo
        /// and help children, and replaces Documentation with a new empty collection. LoadFrom
        /// calls it so that nothing from an earlier load survives. Parent and InternalPath are left
        /// as they are.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Name = null;
            m_NameReference = null;
            m_IsNameDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_Visible = true;
            m_IsVisibleDefault = true;
            // The string defaults here match constants in the value classes at the end of the
            // class, for example "GeneXus" and "Constant", or "<default>" for Format and the
            // alignment properties.
            m_InvisibleProgrammingStyle = "GeneXus";
            m_IsInvisibleProgrammingStyleDefault = true;
            m_Format = "<default>";
            m_IsFormatDefault = true;
            m_IsPassword = false;
            m_IsIsPasswordDefault = true;
            m_TooltipText = "";
            m_IsTooltipTextDefault = true;
            m_TooltipTextType = "Constant";
            m_IsTooltipTextTypeDefault = true;
            m_Width = "";
            m_IsWidthDefault = true;
            m_Height = "";
            m_IsHeightDefault = true;
            m_Extend = 0;
            m_IsExtendDefault = true;
            m_DescriptionPosition = "<default>";
            m_IsDescriptionPositionDefault = true;
            m_HorizontalAlignment = "<default>";
            m_IsHorizontalAlignmentDefault = true;
            m_VerticalAlignment = "<default>";
            m_IsVerticalAlignmentDefault = true;
            // The theme classes start as null rather than empty, and SaveAttribute never writes a
            // null value even when its flag is false.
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
            m_Link = null;
            m_ControlInfo = null;
            m_Help = null;
            // The documentation collection is parented to this element and named "documentation",
            // the same child name that LoadFrom, SaveTo and GetElement use.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Reads the instance through the parent, so each element up to the root must have its
        /// Parent set.
        /// </summary>
        public PXParameterRequestInstance Instance
        {
            get 
            {   return this.Parent.Instance;
            } 
        }

        public IPXParameterRequestInstanceElement Parent
        {
            get
            {   return m_Parent;
            }
            // Only code in this assembly attaches a parent, for example the child setters below
            // and the child creation in LoadFrom.
            internal set
            {   m_Parent = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation that exposes Parent as read-only to callers that use
        /// the interface.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {   return this.Parent;
            }
        }

        internal String ElementName
        {
            get 
            {
                return m_ElementName;
            } 
        }

        /// <summary>
        /// Returns the attribute object, resolving it from the stored reference on first access
        /// when only the reference is known.
        /// </summary>
        public Artech.Genexus.Common.Objects.Attribute Name
        {
            get 
            {
                if (m_Name == null && m_NameReference != null)
                {
                    // Resolution uses the model of the root instance. The cast assumes the
                    // reference points at an attribute.
                    m_Name = (Artech.Genexus.Common.Objects.Attribute)m_NameReference.GetKBObject(Instance.Model);
                }
                return m_Name;
            } 
            set
            {
                m_Name = value;
                // Keeps the reference in step with the object; assigning null clears both, and
                // SaveAttribute then skips the null reference even though the flag is now false.
                m_NameReference = (m_Name != null) ? new KBObjectReference(m_Name) : null;
                m_IsNameDefault = false;
            } 
        }

        /// <summary>
        /// Returns null when no attribute is set; ToString formats this value.
        /// </summary>
        public String NameName
        {   get { return (Name != null)? Name.Name : null; }
        }

        public String Description
        {
            get 
            {
                return m_Description;
            } 
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            } 
        }

        public Boolean Visible
        {
            get 
            {
                return m_Visible;
            } 
            set
            {
                m_Visible = value;
                m_IsVisibleDefault = false;
            } 
        }

        public String InvisibleProgrammingStyle
        {
            get 
            {
                return m_InvisibleProgrammingStyle;
            } 
            set
            {
                m_InvisibleProgrammingStyle = value;
                m_IsInvisibleProgrammingStyleDefault = false;
            } 
        }

        public String Format
        {
            get 
            {
                return m_Format;
            } 
            set
            {
                m_Format = value;
                m_IsFormatDefault = false;
            } 
        }

        public Boolean IsPassword
        {
            get 
            {
                return m_IsPassword;
            } 
            set
            {
                m_IsPassword = value;
                m_IsIsPasswordDefault = false;
            } 
        }

        public String TooltipText
        {
            get 
            {
                return m_TooltipText;
            } 
            set
            {
                m_TooltipText = value;
                m_IsTooltipTextDefault = false;
            } 
        }

        public String TooltipTextType
        {
            get 
            {
                return m_TooltipTextType;
            } 
            set
            {
                m_TooltipTextType = value;
                m_IsTooltipTextTypeDefault = false;
            } 
        }

        public String Width
        {
            get 
            {
                return m_Width;
            } 
            set
            {
                m_Width = value;
                m_IsWidthDefault = false;
            } 
        }

        public String Height
        {
            get 
            {
                return m_Height;
            } 
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            } 
        }

        /// <summary>
        /// Extend is an Int32 that defaults to 0. Once it is set, SaveAttribute receives it boxed
        /// and never sees null, so it is always written.
        /// </summary>
        public Int32 Extend
        {
            get 
            {
                return m_Extend;
            } 
            set
            {
                m_Extend = value;
                m_IsExtendDefault = false;
            } 
        }

        public String DescriptionPosition
        {
            get 
            {
                return m_DescriptionPosition;
            } 
            set
            {
                m_DescriptionPosition = value;
                m_IsDescriptionPositionDefault = false;
            } 
        }

        public String HorizontalAlignment
        {
            get 
            {
                return m_HorizontalAlignment;
            } 
            set
            {
                m_HorizontalAlignment = value;
                m_IsHorizontalAlignmentDefault = false;
            } 
        }

        public String VerticalAlignment
        {
            get 
            {
                return m_VerticalAlignment;
            } 
            set
            {
                m_VerticalAlignment = value;
                m_IsVerticalAlignmentDefault = false;
            } 
        }

        public String ThemeClass
        {
            get 
            {
                return m_ThemeClass;
            } 
            set
            {
                m_ThemeClass = value;
                m_IsThemeClassDefault = false;
            } 
        }

        public String AttributeCellThemeClass
        {
            get 
            {
                return m_AttributeCellThemeClass;
            } 
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            } 
        }

        public String LabelThemeClass
        {
            get 
            {
                return m_LabelThemeClass;
            } 
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            } 
        }

        public String LabelCellThemeClass
        {
            get 
            {
                return m_LabelCellThemeClass;
            } 
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            } 
        }

        public String Default
        {
            get 
            {
                return m_Default;
            } 
            set
            {
                m_Default = value;
                m_IsDefaultDefault = false;
            } 
        }

        public Boolean AllValue
        {
            get 
            {
                return m_AllValue;
            } 
            set
            {
                m_AllValue = value;
                m_IsAllValueDefault = false;
            } 
        }

        /// <summary>
        /// Same lazy resolution as Name, against the model reached through Parent.
        /// </summary>
        public Artech.Genexus.Common.Objects.Domain Domain
        {
            get 
            {
                if (m_Domain == null && m_DomainReference != null)
                {
                    m_Domain = (Artech.Genexus.Common.Objects.Domain)m_DomainReference.GetKBObject(Instance.Model);
                }
                return m_Domain;
            } 
            set
            {
                m_Domain = value;
                m_DomainReference = (m_Domain != null) ? new KBObjectReference(m_Domain) : null;
                m_IsDomainDefault = false;
            } 
        }

        /// <summary>
        /// Returns null when no domain is set.
        /// </summary>
        public String DomainName
        {   get { return (Domain != null)? Domain.Name : null; }
        }

        public LinkElement Link
        {
            get 
            {
                return m_Link;
            } 
            // Reparents the assigned link to this element; null removes the link.
            set
            {
                m_Link = value;
                if (m_Link != null)
                    m_Link.Parent = this;
            } 
        }

        public ControlInfoElement ControlInfo
        {
            get 
            {
                return m_ControlInfo;
            } 
            // Reparents the assigned element to this one.
            set
            {
                m_ControlInfo = value;
                m_ControlInfo.Parent = this;
            } 
        }

        public HelpElement Help
        {
            get 
            {
                return m_Help;
            } 
            // Reparents the assigned element to this one.
            set
            {
                m_Help = value;
                m_Help.Parent = this;
            } 
        }

        /// <summary>
        /// Read-only; only Initialize replaces the collection.
        /// </summary>
        public DocumentationElement Documentation
        {
            get
            {   return m_Documentation;
            }
        }
        
        
        /// <summary>
        /// Appends a new empty content entry and returns it so the caller can fill it in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {   DocumentationContentElement myDocumentationContent = new DocumentationContentElement();
            m_Documentation.Add(myDocumentationContent);
            return myDocumentationContent;
        }

        /// <summary>
        /// The setter is internal because only LoadFrom and SaveTo update the path.
        /// </summary>
        public String InternalPath
        {   get
            {
                return m_InternalPath; 
            } 
            internal set 
            {
                m_InternalPath = value; 
            }
        }
        
        /// <summary>
        /// Replaces this element's state with that of the given element. It checks the type, resets
        /// through Initialize, reads each property together with its default flag, and then builds
        /// child elements by name. For the name and the domain only the references are loaded; the
        /// objects are resolved later by the getters.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Attribute")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Attribute"));
            // Resetting here means any property the element lacks falls back to its default and
            // loses an earlier value.
            Initialize();

            m_ElementName = element.Name;
            // The reference is read from "nameReference", but its default flag comes from the
            // "name" property; domain below follows the same pairing.
            m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Description = element.Attributes.GetPropertyValue<String>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            m_Visible = element.Attributes.GetPropertyValue<Boolean>("visible");
            m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");
            m_InvisibleProgrammingStyle = element.Attributes.GetPropertyValue<String>("invisibleProgrammingStyle");
            m_IsInvisibleProgrammingStyleDefault = element.Attributes.IsPropertyDefault("invisibleProgrammingStyle");
            m_Format = element.Attributes.GetPropertyValue<String>("format");
            m_IsFormatDefault = element.Attributes.IsPropertyDefault("format");
            m_IsPassword = element.Attributes.GetPropertyValue<Boolean>("isPassword");
            m_IsIsPasswordDefault = element.Attributes.IsPropertyDefault("isPassword");
            m_TooltipText = element.Attributes.GetPropertyValue<String>("tooltipText");
            m_IsTooltipTextDefault = element.Attributes.IsPropertyDefault("tooltipText");
            m_TooltipTextType = element.Attributes.GetPropertyValue<String>("tooltipTextType");
            m_IsTooltipTextTypeDefault = element.Attributes.IsPropertyDefault("tooltipTextType");
            m_Width = element.Attributes.GetPropertyValue<String>("width");
            m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
            m_Height = element.Attributes.GetPropertyValue<String>("height");
            m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
            m_Extend = element.Attributes.GetPropertyValue<Int32>("extend");
            m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");
            m_DescriptionPosition = element.Attributes.GetPropertyValue<String>("descriptionPosition");
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
            m_HorizontalAlignment = element.Attributes.GetPropertyValue<String>("horizontalAlignment");
            m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");
            m_VerticalAlignment = element.Attributes.GetPropertyValue<String>("verticalAlignment");
            m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");
            m_ThemeClass = element.Attributes.GetPropertyValue<String>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
            m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<String>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
            m_LabelThemeClass = element.Attributes.GetPropertyValue<String>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
            m_LabelCellThemeClass = element.Attributes.GetPropertyValue<String>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
            m_Default = element.Attributes.GetPropertyValue<String>("default");
            m_IsDefaultDefault = element.Attributes.IsPropertyDefault("default");
            m_AllValue = element.Attributes.GetPropertyValue<Boolean>("allValue");
            m_IsAllValueDefault = element.Attributes.IsPropertyDefault("allValue");
            m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("domainReference");
            m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");

            // Children are matched by name and unknown names are ignored. A repeated link,
            // controlInfo or help child replaces the earlier one, while documentation contents
            // accumulate.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "link":
                        LinkElement elementlink = new LinkElement();
                        elementlink.LoadFrom(childElement);
                        // Assigning through the property, not the field, sets the child's Parent.
                        Link = elementlink;
                        break;
                    case "controlInfo":
                        ControlInfoElement elementcontrolInfo = new ControlInfoElement();
                        elementcontrolInfo.LoadFrom(childElement);
                        ControlInfo = elementcontrolInfo;
                        break;
                    case "help":
                        HelpElement elementhelp = new HelpElement();
                        elementhelp.LoadFrom(childElement);
                        Help = elementhelp;
                        break;
                    case "documentation":
                        // Every child of the documentation element becomes a content entry,
                        // whatever its name.
                        foreach (PatternInstanceElement documentationchildElement in childElement.Children)
                        {
                            DocumentationContentElement elementdocumentation = new DocumentationContentElement();
                            elementdocumentation.LoadFrom(documentationchildElement);
                            Documentation.Add(elementdocumentation);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the target element: Initialize clears it, the serializing marker is set, every
        /// non-default property is written, and then the child elements are added.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Attribute")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Attribute"));
            element.Initialize();
            // The marker is set silently before the first property write and reset silently at the
            // end, so it brackets all writes below.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // The attribute is saved only as its reference, under "nameReference", which is the
            // key LoadFrom reads.
            SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);
            SaveAttribute(element, "invisibleProgrammingStyle", m_InvisibleProgrammingStyle, m_IsInvisibleProgrammingStyleDefault);
            SaveAttribute(element, "format", m_Format, m_IsFormatDefault);
            SaveAttribute(element, "isPassword", m_IsPassword, m_IsIsPasswordDefault);
            SaveAttribute(element, "tooltipText", m_TooltipText, m_IsTooltipTextDefault);
            SaveAttribute(element, "tooltipTextType", m_TooltipTextType, m_IsTooltipTextTypeDefault);
            SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
            SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
            SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
            SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
            SaveAttribute(element, "horizontalAlignment", m_HorizontalAlignment, m_IsHorizontalAlignmentDefault);
            SaveAttribute(element, "verticalAlignment", m_VerticalAlignment, m_IsVerticalAlignmentDefault);
            SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
            SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
            SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
            SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
            SaveAttribute(element, "default", m_Default, m_IsDefaultDefault);
            SaveAttribute(element, "allValue", m_AllValue, m_IsAllValueDefault);
            SaveAttribute(element, "domainReference", m_DomainReference, m_IsDomainDefault);

            if (m_Link != null)
            {   PatternInstanceElement aelementlink = element.Children.AddNewElement("link");
                m_Link.SaveTo(aelementlink);
            }
            if (m_ControlInfo != null)
            {   PatternInstanceElement aelementcontrolInfo = element.Children.AddNewElement("controlInfo");
                m_ControlInfo.SaveTo(aelementcontrolInfo);
            }
            if (m_Help != null)
            {   PatternInstanceElement aelementhelp = element.Children.AddNewElement("help");
                m_Help.SaveTo(aelementhelp);
            }
            // The documentation container is added only when there is at least one content entry,
            // so an empty collection leaves no child. When the loop body runs, the lookup by name
            // below always finds that container.
            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationElement in m_Documentation)
                {
                    PatternInstanceElement documentationchildelement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationElement.SaveTo(documentationchildelement);
                }
            }
            // Taken after the writes, so InternalPath reflects the element that was just saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
    
        /// <summary>
        /// Writes a property only when it was set explicitly and is not null. For example, Visible
        /// left at its default writes nothing, while Visible = true assigned through the setter
        /// writes true.
        /// </summary>
        void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, Boolean isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {   element.Attributes[attName] = attValue;
            }
        }
    
        /// <summary>
        /// Copies through the public setters, so every default flag in the copy is false, and
        /// saving the copy writes all non-null values, including ones that were defaults here. The
        /// link, controlInfo, help and documentation children are cloned as well, while Parent and
        /// InternalPath are not copied. Reading Name and Domain may resolve references, which needs
        /// this element's Parent chain.
        /// </summary>
        public AttributeElement Clone()
        {
            AttributeElement myClone = new AttributeElement();
            myClone.Name = this.Name;
            myClone.Description = this.Description;
            myClone.Visible = this.Visible;
            myClone.InvisibleProgrammingStyle = this.InvisibleProgrammingStyle;
            myClone.Format = this.Format;
            myClone.IsPassword = this.IsPassword;
            myClone.TooltipText = this.TooltipText;
            myClone.TooltipTextType = this.TooltipTextType;
            myClone.Width = this.Width;
            myClone.Height = this.Height;
            myClone.Extend = this.Extend;
            myClone.DescriptionPosition = this.DescriptionPosition;
            myClone.HorizontalAlignment = this.HorizontalAlignment;
            myClone.VerticalAlignment = this.VerticalAlignment;
            myClone.ThemeClass = this.ThemeClass;
            myClone.AttributeCellThemeClass = this.AttributeCellThemeClass;
            myClone.LabelThemeClass = this.LabelThemeClass;
            myClone.LabelCellThemeClass = this.LabelCellThemeClass;
            myClone.Default = this.Default;
            myClone.AllValue = this.AllValue;
            myClone.Domain = this.Domain;
            if (this.Link != null)
            {   myClone.Link = this.Link.Clone();
            }
            if (this.ControlInfo != null)
            {   myClone.ControlInfo = this.ControlInfo.Clone();
            }
            if (this.Help != null)
            {   myClone.Help = this.Help.Clone();
            }
            foreach (DocumentationContentElement documentationContent in this.Documentation)
            {
                myClone.Documentation.Add(documentationContent.Clone());
            }

            return myClone;
        }

        #region IPXParameterRequestInstanceElement Members

        /// <summary>
        /// Interface form of Clone; it returns the same typed copy.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Element access
        /// <summary>
        /// Consumes the path from the front. ParseChildPath splits the first segment into a name
        /// and an index, and that segment is removed from the caller's list before the dispatch. An
        /// empty path returns this element, a missing optional child returns null, and an unknown
        /// name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {   return this; }

            string elementname;
            int elementindex;
            // For link, controlInfo and help the parsed index is ignored, because each can occur
            // only once.
            PXParameterRequestInstance.ParseChildPath(path[0], out elementname, out elementindex);
            path.RemoveAt(0); 

            string seconddegreeelementname = null;
            int seconddegreeelementindex = 0;

            switch (elementname)
            {   case "link":
                    if (Link != null)
                        {   return Link.GetElement(path);
                        }
                    else { return null; }
                case "controlInfo":
                    if (ControlInfo != null)
                        {   return ControlInfo.GetElement(path);
                        }
                    else { return null; }
                case "help":
                    if (Help != null)
                        {   return Help.GetElement(path);
                        }
                    else { return null; }
                // A lone "documentation" segment returns the whole collection; otherwise the next
                // segment must be named "content" and its index selects an entry. For example,
                // with two entries, index 1 returns the second entry and index 2 returns null.
                case "documentation":
                    if (path.Count == 0)
                    {   return this.Documentation;
                    }
                    PXParameterRequestInstance.ParseChildPath(path[0], out seconddegreeelementname, out seconddegreeelementindex);
                    if (seconddegreeelementname != "content")
                    {   throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementname + "/" + seconddegreeelementname, this.GetType()));
                    }

                    path.RemoveAt(0);
                    if ((Documentation != null)
                      && (seconddegreeelementindex >= 0)
                      && (seconddegreeelementindex < Documentation.Count))
                    {   return Documentation[seconddegreeelementindex].GetElement(path);
                    }
                    else { return null; }
                
                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementname, this.GetType()));
            }
        }
        #endregion

        /// <summary>
        /// Shows the attribute name; when no attribute is set, the null argument formats as an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.NameName);
        }
        #region Pattern property values
    /// <summary>
    /// String constants for the enumerated string properties; each "&lt;default&gt;" entry matches
    /// the value that Initialize assigns.
    /// </summary>
    public static class DescriptionPositionValue    
        {    public const String Default = "<default>";
            public const String Left = "Left";
            public const String Top = "Top";
        }
    public static class FormatValue    
        {    public const String Default = "<default>";
            public const String Text = "Text";
            public const String HTML = "HTML";
            public const String RawHTML = "Raw HTML";
            public const String TextWithMeaningfulSpaces = "Text with meaningful spaces";
        }
    public static class HorizontalAlignmentValue    
        {    public const String Default = "<default>";
            public const String Left = "Left";
            public const String Center = "Center";
            public const String Right = "Right";
        }
    /// <summary>
    /// This set has no "&lt;default&gt;" entry; Initialize starts the property at "GeneXus".
    /// </summary>
    public static class InvisibleProgrammingStyleValue    
        {    public const String GeneXus = "GeneXus";
            public const String PXTools = "PXTools";
        }
    /// <summary>
    /// Initialize starts the tooltip type at "Constant".
    /// </summary>
    public static class TooltipTextTypeValue    
        {    public const String Constant = "Constant";
            public const String Variable = "Variable";
        }
    public static class VerticalAlignmentValue    
        {    public const String Default = "<default>";
            public const String Top = "Top";
            public const String Middle = "Middle";
            public const String Bottom = "Bottom";
        }
        #endregion
    }
}
