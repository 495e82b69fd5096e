/*
 * Holds the settings of one variable in a pattern instance as a flat set of fields, each paired
 * with a flag recording whether it still has its default value. Initialize sets every field to its
 * default and every flag to true, and each public setter stores its value and clears its flag.
 * LoadFrom rebuilds the fields, flags and the link, controlInfo, prompt, help and documentation
 * children from a PatternInstanceElement of type "Variable". SaveTo writes them back, skipping
 * values still flagged as default or null. Domain, BasedOn and ExternalObject are kept as
 * KBObjectReference values and resolved on first read against Instance.Model, which is reached
 * through Parent, so a loaded element needs its Parent set before those getters run.
 */
using System;
using System.Collections.Generic;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Implements IPXWorkWithInstanceElement so the element can sit in a tree. Parent links upward,
    /// GetElement walks downward by path, and the explicit interface members only forward to the
    /// public Parent and Clone.
    /// </summary>
    public class VariableElement : IPXWorkWithInstanceElement
    {
        #region Constants

        /// <summary>
        /// Text values meant for DataType; Initialize starts with Other. No setter in this class
        /// checks a value against these constants, so any string can be stored and saved.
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
        /// Values for DescriptionType, which Initialize sets to Constant. The TooltipTextType
        /// constants further down use the same two strings.
        /// </summary>
        public static class DescriptionTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary>
        /// Values for Dimension, which starts as Scalar. Rows and Columns are separate string
        /// fields, and nothing here ties them to the chosen dimension.
        /// </summary>
        public static class DimensionValue
        {
            public const string Matrix = "Matrix";
            public const string Scalar = "Scalar";
            public const string Vector = "Vector";
        }

        /// <summary>
        /// Values for InvisibleProgrammingStyle; Initialize picks the first one.
        /// </summary>
        public static class InvisibleProgrammingStyleValue
        {
            public const string GeneXus = "GeneXus";
            public const string PXTools = "PXTools";
        }

        /// <summary>
        /// Three-state text value: the "&lt;default&gt;" marker plus "True" and "False". This
        /// differs from bool fields such as Visible, which cannot express "no choice made".
        /// </summary>
        public static class ExcelVisibleValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class TooltipTextTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary>
        /// Values for DescriptionPosition; "&lt;default&gt;" is the initial value set by
        /// Initialize.
        /// </summary>
        public static class DescriptionPositionValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Top = "Top";
        }

        /// <summary>
        /// Values for HorizontalAlignment; Initialize starts with the "&lt;default&gt;" marker
        /// rather than a concrete side.
        /// </summary>
        public static class HorizontalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Center = "Center";
            public const string Right = "Right";
        }

        /// <summary>
        /// Values for VerticalAlignment, with the same "&lt;default&gt;" starting marker as the
        /// horizontal one.
        /// </summary>
        public static class VerticalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Top = "Top";
            public const string Middle = "Middle";
            public const string Bottom = "Bottom";
        }

        /// <summary>
        /// Hideable, Lock, Sortable, Resizable and MenuDisabled each get their own copy of the same
        /// three strings, and each starts at "&lt;default&gt;".
        /// </summary>
        public static class HideableValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class LockValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class SortableValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class ResizableValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class MenuDisabledValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Values for Format; the last two contain spaces and are stored exactly as written.
        /// </summary>
        public static class FormatValue
        {
            public const string Default = "<default>";
            public const string Text = "Text";
            public const string HTML = "HTML";
            public const string RawHTML = "Raw HTML";
            public const string TextWithMeaningfulSpaces  = "Text with meaningful spaces";
        }

        #endregion


        #region Fields

        /// <summary>
        /// Protected, unlike the other fields. Initialize sets it to a placeholder and LoadFrom
        /// sets it to the source element's name. It is read-only from outside through the internal
        /// ElementName property.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Each value field below is followed by an m_Is&lt;Property&gt;Default flag. The flag
        /// stays true until a setter, Clone or LoadFrom clears it, and while it is true
        /// SaveAttribute leaves the attribute unwritten.
        /// </summary>
        private string m_Name;
        private bool m_IsNameDefault;

        private string m_Description;
        private bool m_IsDescriptionDefault;

        private string m_DescriptionType;
        private bool m_IsDescriptionTypeDefault;

        /// <summary>
        /// The resolved object and its reference are kept together. The setter fills both, LoadFrom
        /// fills only the reference, and the getter resolves the object from the reference on first
        /// read.
        /// </summary>
        private Domain m_Domain;
        private KBObjectReference m_DomainReference;
        private bool m_IsDomainDefault;

        /// <summary>
        /// Fully qualified because the file also imports System, where a different Attribute type
        /// exists. The short name would be ambiguous between the two.
        /// </summary>
        private Artech.Genexus.Common.Objects.Attribute m_BasedOn;
        private KBObjectReference m_BasedOnReference;
        private bool m_IsBasedOnDefault;

        /// <summary>
        /// Plain text, unlike Domain or ExternalObject; no lookup against the model is done for it.
        /// </summary>
        private string m_SDT;
        private bool m_IsSDTDefault;

        private ExternalObject m_ExternalObject;
        private KBObjectReference m_ExternalObjectReference;
        private bool m_IsExternalObjectDefault;

        /// <summary>
        /// Text meant to hold one of the DataTypeValue strings. It is saved under "dataType" when
        /// its flag is cleared.
        /// </summary>
        private string m_DataType;
        private bool m_IsDataTypeDefault;

        /// <summary>
        /// Length and Decimals are kept as text and are not parsed anywhere in this class.
        /// </summary>
        private string m_Length;
        private bool m_IsLengthDefault;

        private string m_Decimals;
        private bool m_IsDecimalsDefault;

        /// <summary>
        /// A bool boxed into object is never null, so SaveAttribute writes it whenever its flag is
        /// false, even when the value is false.
        /// </summary>
        private bool m_Signed;
        private bool m_IsSignedDefault;

        private bool m_Collection;
        private bool m_IsCollectionDefault;

        /// <summary>
        /// Starts as Scalar and is saved under "dimension" once a setter or LoadFrom clears its
        /// flag.
        /// </summary>
        private string m_Dimension;
        private bool m_IsDimensionDefault;

        private string m_Rows;
        private bool m_IsRowsDefault;

        private string m_Columns;
        private bool m_IsColumnsDefault;

        private string m_LoadCode;
        private bool m_IsLoadCodeDefault;

        /// <summary>
        /// Starts true. InvisibleProgrammingStyle beside it is a separate text setting.
        /// </summary>
        private bool m_Visible;
        private bool m_IsVisibleDefault;

        private string m_InvisibleProgrammingStyle;
        private bool m_IsInvisibleProgrammingStyleDefault;

        private string m_ExcelVisible;
        private bool m_IsExcelVisibleDefault;

        private string m_Format;
        private bool m_IsFormatDefault;

        private bool m_ReadOnly;
        private bool m_IsReadOnlyDefault;

        /// <summary>
        /// The doubled "Is" in the flag name comes from the m_Is&lt;Property&gt;Default pattern
        /// applied to the IsPassword property.
        /// </summary>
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
        /// Integer setting starting at 0. Like the bools, it is boxed on save and therefore never
        /// skipped for being null.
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

        /// <summary>
        /// The four theme class fields start null rather than empty. A null value is skipped by
        /// SaveAttribute even if its flag was cleared: setting ThemeClass = null clears the flag,
        /// yet nothing is written.
        /// </summary>
        private string m_ThemeClass;
        private bool m_IsThemeClassDefault;

        private string m_AttributeCellThemeClass;
        private bool m_IsAttributeCellThemeClassDefault;

        private string m_LabelThemeClass;
        private bool m_IsLabelThemeClassDefault;

        private string m_LabelCellThemeClass;
        private bool m_IsLabelCellThemeClassDefault;

        /// <summary>
        /// Starts true, one of the few settings whose initial value is not empty, null or a
        /// "&lt;default&gt;" marker.
        /// </summary>
        private bool m_GridLoadControl;
        private bool m_IsGridLoadControlDefault;

        private string m_Hideable;
        private bool m_IsHideableDefault;

        private string m_Lock;
        private bool m_IsLockDefault;

        private string m_Sortable;
        private bool m_IsSortableDefault;

        private string m_Resizable;
        private bool m_IsResizableDefault;

        private string m_MenuDisabled;
        private bool m_IsMenuDisabledDefault;

        private string m_HeaderGroup;
        private bool m_IsHeaderGroupDefault;

        /// <summary>
        /// Link, ControlInfo and Prompt start null, have no default flags, and are saved only when
        /// present. Help and Documentation are created by Initialize and are always present.
        /// </summary>
        private LinkElement m_Link;
        private ControlInfoElement m_ControlInfo;
        private PromptRuleElement m_Prompt;
        private HelpElement m_Help;
        private DocumentationElement m_Documentation;

        /// <summary>
        /// Set through the internal Parent setter by the owning element. Instance, and with it lazy
        /// reference resolution, depends on it.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;
        /// <summary>
        /// Copied from the pattern element in both LoadFrom and SaveTo. Initialize does not touch
        /// it.
        /// </summary>
        private string m_InternalPath;

        #endregion


        #region Constructors

        /// <summary>
        /// Produces an element with every setting at its default and every default flag true.
        /// </summary>
        public VariableElement()
        {
            this.Initialize();
        }

        /// <summary>
        /// Name is assigned after Initialize through the setter, so its flag is cleared. For
        /// example, new VariableElement("") stores "" with the flag false, and SaveTo then writes
        /// "name" as an empty string.
        /// </summary>
        public VariableElement(string name)
        {
            this.Initialize();
            this.Name = name;
        }

        #endregion


        #region Initialize

        /// <summary>
        /// Public and callable at any time. It resets every setting and flag and replaces Help and
        /// Documentation with new empty containers, so a populated element loses its paragraphs and
        /// contents. Parent and InternalPath are left as they were. LoadFrom calls it so a reload
        /// does not merge with earlier values.
        /// </summary>
        public void Initialize()
        {
            // Placeholder name until LoadFrom supplies the real element name.
            m_ElementName = "<Unknown>";


            m_Name = "";
            m_IsNameDefault = true;


            m_Description = "";
            m_IsDescriptionDefault = true;


            // Constant is the starting description type, so Description is treated as literal text
            // until this is changed.
            m_DescriptionType = VariableElement.DescriptionTypeValue.Constant;
            m_IsDescriptionTypeDefault = true;


            m_Domain = null;
            m_DomainReference = null;
            m_IsDomainDefault = true;


            m_BasedOn = null;
            m_BasedOnReference = null;
            m_IsBasedOnDefault = true;


            // SDT starts null while Name and Description start as "". As a result, SaveTo skips
            // SDT even after its flag is cleared unless a non-null value is set.
            m_SDT = null;
            m_IsSDTDefault = true;


            m_ExternalObject = null;
            m_ExternalObjectReference = null;
            m_IsExternalObjectDefault = true;


            // Other is the starting data type, paired with empty Length and Decimals.
            m_DataType = VariableElement.DataTypeValue.Other;
            m_IsDataTypeDefault = true;


            m_Length = "";
            m_IsLengthDefault = true;


            m_Decimals = "";
            m_IsDecimalsDefault = true;


            m_Signed = false;
            m_IsSignedDefault = true;


            m_Collection = false;
            m_IsCollectionDefault = true;


            m_Dimension = VariableElement.DimensionValue.Scalar;
            m_IsDimensionDefault = true;


            m_Rows = "";
            m_IsRowsDefault = true;


            m_Columns = "";
            m_IsColumnsDefault = true;


            m_LoadCode = "";
            m_IsLoadCodeDefault = true;


            // Visible and GridLoadControl are the bools that start true; the other bools start
            // false.
            m_Visible = true;
            m_IsVisibleDefault = true;


            m_InvisibleProgrammingStyle= VariableElement.InvisibleProgrammingStyleValue.GeneXus;
            m_IsInvisibleProgrammingStyleDefault = true;


            m_ExcelVisible = VariableElement.ExcelVisibleValue.Default;
            m_IsExcelVisibleDefault = true;


            m_Format = VariableElement.FormatValue.Default;
            m_IsFormatDefault = true;


            m_ReadOnly = false;
            m_IsReadOnlyDefault = true;


            m_IsPassword = false;
            m_IsIsPasswordDefault = true;


            m_TooltipText = "";
            m_IsTooltipTextDefault = true;


            m_TooltipTextType = VariableElement.TooltipTextTypeValue.Constant;
            m_IsTooltipTextTypeDefault = true;


            m_Width = "";
            m_IsWidthDefault = true;


            m_Height = "";
            m_IsHeightDefault = true;


            m_Extend = 0;
            m_IsExtendDefault = true;


            m_DescriptionPosition = VariableElement.DescriptionPositionValue.Default;
            m_IsDescriptionPositionDefault = true;


            m_HorizontalAlignment = VariableElement.HorizontalAlignmentValue.Default;
            m_IsHorizontalAlignmentDefault = true;


            m_VerticalAlignment = VariableElement.VerticalAlignmentValue.Default;
            m_IsVerticalAlignmentDefault = true;


            m_Picture = "";
            m_IsPictureDefault = true;


            // The four theme classes start null, unlike the other text settings, which start empty
            // or with a marker.
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;


            m_AttributeCellThemeClass = null;
            m_IsAttributeCellThemeClassDefault = true;


            m_LabelThemeClass = null;
            m_IsLabelThemeClassDefault = true;


            m_LabelCellThemeClass = null;
            m_IsLabelCellThemeClassDefault = true;


            m_GridLoadControl = true;
            m_IsGridLoadControlDefault = true;


            m_Hideable = VariableElement.HideableValue.Default;
            m_IsHideableDefault = true;


            m_Lock = VariableElement.LockValue.Default;
            m_IsLockDefault = true;


            m_Sortable = VariableElement.SortableValue.Default;
            m_IsSortableDefault = true;


            m_Resizable = VariableElement.ResizableValue.Default;
            m_IsResizableDefault = true;


            m_MenuDisabled = VariableElement.MenuDisabledValue.Default;
            m_IsMenuDisabledDefault = true;


            m_HeaderGroup = "";
            m_IsHeaderGroupDefault = true;


            // Link, ControlInfo and Prompt have no default flags. Null itself means "absent" and
            // makes SaveTo and Clone skip them.
            m_Link = null;

            m_ControlInfo = null;

            m_Prompt = null;

            // The container is parented to this element and named "help", the same name LoadFrom
            // and SaveTo use for the child node.
            m_Help = new HelpElement();
            m_Help.Parent = this;
            m_Help.ElementName = "help";

            // Same setup for documentation: parented here and named "documentation" to match the
            // child node name used on load and save.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #endregion


        #region Parent

        /// <summary>
        /// Delegates to Parent, so with no Parent set this throws NullReferenceException. Any lazy
        /// Domain, BasedOn or ExternalObject resolution goes through here.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return this.Parent.Instance; }
        }

        /// <summary>
        /// The owner assigns this through the internal setter. The Link, ControlInfo and Prompt
        /// setters do the same for their children, pointing them back at this element.
        /// </summary>
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit interface member that only returns the public Parent.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        #endregion

        #region ElementName

        /// <summary>
        /// Read-only view of m_ElementName, the placeholder or the name copied from the loaded
        /// pattern element.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }

        #endregion
        
        #region Name

        /// <summary>
        /// Every setter below follows this shape: store the value and clear the default flag, with
        /// no validation and no comparison to the old value. Assigning a value equal to the default
        /// still marks it non-default, so Dimension = "Scalar" makes SaveTo write "dimension".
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

        #endregion

        #region Description

        /// <summary>
        /// Used as literal text or as something else, depending on DescriptionType.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }

        #endregion

        #region DescriptionType

        public string DescriptionType
        {
            get { return m_DescriptionType; }
            set
            {
                m_DescriptionType = value;
                m_IsDescriptionTypeDefault = false;
            }
        }

        #endregion

        #region Domain

        /// <summary>
        /// Resolves on first read. For example, after LoadFrom m_Domain is null and
        /// m_DomainReference is set, so the first read calls GetKBObject(Instance.Model) and caches
        /// the result. If the lookup returns null, each later read repeats it. The cast throws
        /// InvalidCastException if the reference resolves to some other kind of object.
        /// </summary>
        public Domain Domain
        {
            get
            {
                if (m_Domain == null && m_DomainReference != null)
                {
                    m_Domain = (Domain)m_DomainReference.GetKBObject(Instance.Model);
                }
                return m_Domain;
            }

            // Keeps the object and its reference in step. Assigning null clears both, so a later
            // SaveTo skips "domainReference" because the value is null.
            set
            {
                m_Domain = value;
                m_DomainReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsDomainDefault = false;
            }
        }

        /// <summary>
        /// Null when there is no domain. Reading it can trigger the lazy lookup in Domain.
        /// </summary>
        public string DomainName
        {
            get
            {
                return (Domain != null) ? Domain.Name : null;
            }
        }

        #endregion

        #region BasedOn

        /// <summary>
        /// Same lazy scheme as Domain: the reference from LoadFrom is resolved against
        /// Instance.Model on first read, and a null result is retried on each read.
        /// </summary>
        public Artech.Genexus.Common.Objects.Attribute BasedOn
        {
            get
            {
                if (m_BasedOn == null && m_BasedOnReference != null)
                {
                    m_BasedOn = (Artech.Genexus.Common.Objects.Attribute)m_BasedOnReference.GetKBObject(Instance.Model);
                }
                return m_BasedOn;
            }

            // Assigning replaces both the cached attribute and its reference, and clears the
            // default flag even for null.
            set
            {
                m_BasedOn = value;
                m_BasedOnReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsBasedOnDefault = false;
            }
        }

        /// <summary>
        /// Null when BasedOn is null; otherwise the resolved attribute's name, which may trigger
        /// resolution.
        /// </summary>
        public string BasedOnName
        {
            get
            {
                return (BasedOn != null) ? BasedOn.Name : null;
            }
        }

        #endregion

        #region SDT

        /// <summary>
        /// Stored and saved as plain text under "SDT", with no lookup against the model.
        /// </summary>
        public string SDT
        {
            get { return m_SDT; }
            set
            {
                m_SDT = value;
                m_IsSDTDefault = false;
            }
        }

        #endregion

        #region ExternalObject

        /// <summary>
        /// Same lazy resolution as Domain, against Instance.Model, with the reference loaded from
        /// "externalObjectReference".
        /// </summary>
        public ExternalObject ExternalObject
        {
            get
            {
                if (m_ExternalObject == null && m_ExternalObjectReference != null)
                {
                    m_ExternalObject = (ExternalObject)m_ExternalObjectReference.GetKBObject(Instance.Model);
                }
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
        /// Null when no external object is set or resolvable. Reading it goes through the lazy
        /// getter.
        /// </summary>
        public string ExternalObjectName
        {
            get
            {
                return (ExternalObject != null) ? ExternalObject.Name : null;
            }
        }

        #endregion

        #region DataType

        /// <summary>
        /// Any string is accepted; DataTypeValue lists the expected ones.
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

        #endregion

        #region Length

        /// <summary>
        /// Text, not a number, so values like "10" are stored and saved exactly as given.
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

        #endregion

        #region Decimals

        public string Decimals
        {
            get { return m_Decimals; }
            set
            {
                m_Decimals = value;
                m_IsDecimalsDefault = false;
            }
        }

        #endregion

        #region Signed

        public bool Signed
        {
            get { return m_Signed; }
            set
            {
                m_Signed = value;
                m_IsSignedDefault = false;
            }
        }

        #endregion

        #region Collection;

        /// <summary>
        /// Bool, so once its flag is cleared it is always written, whether true or false.
        /// </summary>
        public bool Collection
        {
            get { return m_Collection; }
            set
            {
                m_Collection = value;
                m_IsCollectionDefault = false;
            }
        }

        #endregion

        #region Dimension

        /// <summary>
        /// Free text; DimensionValue lists Scalar, Vector and Matrix, but the setter does not check
        /// it.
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

        #endregion

        #region Rows

        public string Rows
        {
            get { return m_Rows; }
            set
            {
                m_Rows = value;
                m_IsRowsDefault = false;
            }
        }

        #endregion

        #region Columns

        public string Columns
        {
            get { return m_Columns; }
            set
            {
                m_Columns = value;
                m_IsColumnsDefault = false;
            }
        }

        #endregion

        #region LoadCode

        /// <summary>
        /// Free text saved under "loadCode"; it starts empty.
        /// </summary>
        public string LoadCode
        {
            get { return m_LoadCode; }
            set
            {
                m_LoadCode = value;
                m_IsLoadCodeDefault = false;
            }
        }

        #endregion

        #region Visible

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                m_Visible = value;
                m_IsVisibleDefault = false;
            }
        }

        #endregion

        #region InvisibleProgrammingStyle

        /// <summary>
        /// One of the InvisibleProgrammingStyleValue strings is expected; the setter accepts any
        /// string.
        /// </summary>
        public string InvisibleProgrammingStyle
        {
            get { return m_InvisibleProgrammingStyle; }
            set
            {
                m_InvisibleProgrammingStyle = value;
                m_IsInvisibleProgrammingStyleDefault = false;
            }
        }

        #endregion

        #region ExcelVisible

        /// <summary>
        /// Three-state text ("&lt;default&gt;", "True" or "False") rather than a bool, so "no
        /// choice" can be saved explicitly.
        /// </summary>
        public string ExcelVisible
        {
            get { return m_ExcelVisible; }
            set
            {
                m_ExcelVisible = value;
                m_IsExcelVisibleDefault = false;
            }
        }

        #endregion

        #region Format

        /// <summary>
        /// Expected to be one of the FormatValue strings, some of which contain spaces.
        /// </summary>
        public string Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                m_IsFormatDefault = false;
            }
        }

        #endregion

        #region ReadOnly

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                m_ReadOnly = value;
                m_IsReadOnlyDefault = false;
            }
        }

        #endregion

        #region IsPassword

        public bool IsPassword
        {
            get { return m_IsPassword; }
            set
            {
                m_IsPassword = value;
                m_IsIsPasswordDefault = false;
            }
        }

        #endregion

        #region TooltipText

        public string TooltipText
        {
            get { return m_TooltipText; }
            set
            {
                m_TooltipText = value;
                m_IsTooltipTextDefault = false;
            }
        }

        #endregion

        #region TooltipTextType

        /// <summary>
        /// Same two choices as DescriptionType, applied to TooltipText.
        /// </summary>
        public string TooltipTextType
        {
            get { return m_TooltipTextType; }
            set
            {
                m_TooltipTextType = value;
                m_IsTooltipTextTypeDefault = false;
            }
        }

        #endregion

        #region Width

        /// <summary>
        /// Width and Height are text and are not parsed or checked here.
        /// </summary>
        public string Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                m_IsWidthDefault = false;
            }
        }

        #endregion

        #region Height

        public string Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            }
        }

        #endregion

        #region Extend

        /// <summary>
        /// Plain int starting at 0. Any value, including negative ones, is stored.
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

        #endregion

        #region DescriptionPosition

        public string DescriptionPosition
        {
            get { return m_DescriptionPosition; }
            set
            {
                m_DescriptionPosition = value;
                m_IsDescriptionPositionDefault = false;
            }
        }

        #endregion

        #region HorizontalAlignment

        public string HorizontalAlignment
        {
            get { return m_HorizontalAlignment; }
            set
            {
                m_HorizontalAlignment = value;
                m_IsHorizontalAlignmentDefault = false;
            }
        }

        #endregion

        #region VerticalAlignment

        public string VerticalAlignment
        {
            get { return m_VerticalAlignment; }
            set
            {
                m_VerticalAlignment = value;
                m_IsVerticalAlignmentDefault = false;
            }
        }

        #endregion

        #region Picture

        public string Picture
        {
            get { return m_Picture; }
            set
            {
                m_Picture = value;
                m_IsPictureDefault = false;
            }
        }

        #endregion

        #region ThemeClass

        /// <summary>
        /// Starts null. Setting it to null clears the flag but still leaves it unsaved.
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

        #endregion

        #region AttributeCellThemeClass

        public string AttributeCellThemeClass
        {
            get { return m_AttributeCellThemeClass; }
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }

        #endregion

        #region LabelThemeClass

        public string LabelThemeClass
        {
            get { return m_LabelThemeClass; }
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }

        #endregion

        #region LabelCellThemeClass

        public string LabelCellThemeClass
        {
            get { return m_LabelCellThemeClass; }
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }

        #endregion

        #region GridLoadControl

        public bool GridLoadControl
        {
            get { return m_GridLoadControl; }
            set
            {
                m_GridLoadControl = value;
                m_IsGridLoadControlDefault = false;
            }
        }

        #endregion

        #region Hideable

        /// <summary>
        /// Hideable, Lock, Sortable, Resizable and MenuDisabled below are three-state strings, not
        /// bools.
        /// </summary>
        public string Hideable
        {
            get { return m_Hideable; }
            set
            {
                m_Hideable = value;
                m_IsHideableDefault = false;
            }
        }

        #endregion

        #region Lock

        public string Lock
        {
            get { return m_Lock; }
            set
            {
                m_Lock = value;
                m_IsLockDefault = false;
            }
        }

        #endregion

        #region Sortable

        public string Sortable
        {
            get { return m_Sortable; }
            set
            {
                m_Sortable = value;
                m_IsSortableDefault = false;
            }
        }

        #endregion

        #region Resizable

        public string Resizable
        {
            get { return m_Resizable; }
            set
            {
                m_Resizable = value;
                m_IsResizableDefault = false;
            }
        }

        #endregion

        #region MenuDisabled

        public string MenuDisabled
        {
            get { return m_MenuDisabled; }
            set
            {
                m_MenuDisabled = value;
                m_IsMenuDisabledDefault = false;
            }
        }

        #endregion

        #region HeaderGroup

        /// <summary>
        /// Starts as "" and, once its flag is cleared, is saved even when empty because it is not
        /// null.
        /// </summary>
        public string HeaderGroup
        {
            get { return m_HeaderGroup; }
            set
            {
                m_HeaderGroup = value;
                m_IsHeaderGroupDefault = false;
            }
        }

        #endregion

        #region Link

        /// <summary>
        /// The setter points the child's Parent at this element so the child can reach Instance.
        /// There is no default flag; presence alone decides whether SaveTo writes a "link" node.
        /// </summary>
        public LinkElement Link
        {
            get { return m_Link; }
            set
            {
                m_Link = value;
                m_Link.Parent = this;
            }
        }

        #endregion

        #region ControlInfo

        /// <summary>
        /// Same pattern as Link: the child is re-parented here, and only a non-null value is saved
        /// as "controlInfo".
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

        #endregion

        #region Prompt

        /// <summary>
        /// Same pattern as Link, saved as a "prompt" child node when not null.
        /// </summary>
        public PromptRuleElement Prompt
        {
            get { return m_Prompt; }
            set
            {
                m_Prompt = value;
                m_Prompt.Parent = this;
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Read-only. The container itself is replaced only by Initialize, and entries are added
        /// through Add or AddHelpParagraph.
        /// </summary>
        public HelpElement Help
        {
            get { return m_Help; }
        }

        #endregion

        #region Documentation

        /// <summary>
        /// Read-only like Help, replaced only when Initialize runs.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        #endregion

        #region AddHelpParagraph

        /// <summary>
        /// Creates an empty paragraph, appends it at the end of Help and returns it so the caller
        /// can fill it in place. The new paragraph makes SaveTo emit a "help" node.
        /// </summary>
        public HelpParagraphElement AddHelpParagraph()
        {
            HelpParagraphElement element = new HelpParagraphElement();
            this.m_Help.Add(element);
            return element;
        }

        #endregion

        #region AddDocumentationContent

        /// <summary>
        /// Documentation counterpart of AddHelpParagraph: appends a new empty content entry and
        /// returns it.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            this.m_Documentation.Add(element);
            return element;
        }

        #endregion

        #region InternalPath

        /// <summary>
        /// Settable only from inside the assembly. LoadFrom and SaveTo both refresh it from the
        /// pattern element they work with.
        /// </summary>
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

        #endregion

        #region FromPatternInstance

        /// <summary>
        /// Rebuilds this element from a pattern node whose Type must be "Variable", otherwise
        /// PatternInstanceException is thrown. Each setting takes its value and its default flag
        /// from the node, so a value the node reports as default keeps that status and is not
        /// written back by SaveTo.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.m_InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // The type check runs before Initialize, so a mismatched node leaves the element's
            // settings and children untouched.
            if (element.Type != "Variable")
            {
                throw new PatternInstanceException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Variable"));
            }

            // Clears all settings and gives fresh Help and Documentation containers, so children
            // loaded below are not appended to old ones.
            this.Initialize();

            // Replaces the "<Unknown>" placeholder with the node's own name.
            m_ElementName = element.Name;


            // Each pair below reads the value and then asks the node whether that property is
            // still at its default. Together they set both halves of the field-and-flag pair.
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");


            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");


            m_DescriptionType = element.Attributes.GetPropertyValue<string>("descriptionType");
            m_IsDescriptionTypeDefault = element.Attributes.IsPropertyDefault("descriptionType");


            // The value comes from "domainReference" while the flag is taken from "domain". SaveTo
            // writes only "domainReference", so both keys matter when this mapping changes. The
            // Domain object itself stays null until first read.
            m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("domainReference");
            m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");


            // Same split as Domain: the value comes from "basedOnReference", the flag from
            // "basedOn".
            m_BasedOnReference = element.Attributes.GetPropertyValue<KBObjectReference>("basedOnReference");
            m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("basedOn");


            m_SDT = element.Attributes.GetPropertyValue<string>("SDT");
            m_IsSDTDefault = element.Attributes.IsPropertyDefault("SDT");


            // Same split again: the value comes from "externalObjectReference", the flag from
            // "externalObject".
            m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
            m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");


            m_DataType = element.Attributes.GetPropertyValue<string>("dataType");
            m_IsDataTypeDefault = element.Attributes.IsPropertyDefault("dataType");


            m_Length = element.Attributes.GetPropertyValue<string>("length");
            m_IsLengthDefault = element.Attributes.IsPropertyDefault("length");


            m_Decimals = element.Attributes.GetPropertyValue<string>("decimals");
            m_IsDecimalsDefault = element.Attributes.IsPropertyDefault("decimals");


            // Bool values are read with GetPropertyValue<bool>, so their type in the node must
            // match.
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


            m_ExcelVisible = element.Attributes.GetPropertyValue<string>("excelVisible");
            m_IsExcelVisibleDefault = element.Attributes.IsPropertyDefault("excelVisible");


            m_Format= element.Attributes.GetPropertyValue<string>("format"); 
            m_IsFormatDefault= element.Attributes.IsPropertyDefault("format"); 


            m_ReadOnly= element.Attributes.GetPropertyValue<bool>("readOnly"); 
            m_IsReadOnlyDefault= element.Attributes.IsPropertyDefault("readOnly"); 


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


            // The only int setting, read with GetPropertyValue<int>.
            m_Extend = element.Attributes.GetPropertyValue<int>("extend");
            m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");


            m_DescriptionPosition= element.Attributes.GetPropertyValue<string>("descriptionPosition"); 
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");


            m_HorizontalAlignment = element.Attributes.GetPropertyValue<string>("horizontalAlignment");
            m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");


            m_VerticalAlignment = element.Attributes.GetPropertyValue<string>("verticalAlignment");
            m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");


            m_Picture= element.Attributes.GetPropertyValue<string>("picture"); 
            m_IsPictureDefault= element.Attributes.IsPropertyDefault("picture"); 


            m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");


            m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");


            m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");


            m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");


            m_GridLoadControl = element.Attributes.GetPropertyValue<bool>("gridLoadControl");
            m_IsGridLoadControlDefault = element.Attributes.IsPropertyDefault("gridLoadControl");


            m_Hideable = element.Attributes.GetPropertyValue<string>("hideable");
            m_IsHideableDefault = element.Attributes.IsPropertyDefault("hideable");


            m_Lock = element.Attributes.GetPropertyValue<string>("lock");
            m_IsLockDefault = element.Attributes.IsPropertyDefault("lock");


            m_Sortable = element.Attributes.GetPropertyValue<string>("sortable");
            m_IsSortableDefault = element.Attributes.IsPropertyDefault("sortable");


            m_Resizable = element.Attributes.GetPropertyValue<string>("resizable");
            m_IsResizableDefault = element.Attributes.IsPropertyDefault("resizable");


            m_MenuDisabled = element.Attributes.GetPropertyValue<string>("menuDisabled");
            m_IsMenuDisabledDefault = element.Attributes.IsPropertyDefault("menuDisabled");


            m_HeaderGroup = element.Attributes.GetPropertyValue<string>("headerGroup");
            m_IsHeaderGroupDefault = element.Attributes.IsPropertyDefault("headerGroup");



            // Children are dispatched by name, and names not listed are ignored. A repeated
            // "link", "controlInfo" or "prompt" node replaces the one loaded before it, so the
            // last one wins.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "link":
                        {
                            // Going through the Link setter rather than the field sets the child's
                            // Parent to this element.
                            LinkElement element2 = new LinkElement();
                            element2.LoadFrom(child);
                            this.Link = element2;
                        }
                        break;
                    case "controlInfo":
                        {
                            ControlInfoElement element2 = new ControlInfoElement();
                            element2.LoadFrom(child);
                            this.ControlInfo = element2;
                        }
                        break;
                    case "prompt":
                        {
                            PromptRuleElement element2 = new PromptRuleElement();
                            element2.LoadFrom(child);
                            this.Prompt = element2;
                        }
                        break;
                    // Every grandchild of "help" is loaded as a paragraph without checking its
                    // name, in the order given, into the fresh Help container.
                    case "help":
                        {
                            foreach (PatternInstanceElement child2 in child.Children)
                            {
                                HelpParagraphElement element2 = new HelpParagraphElement();
                                element2.LoadFrom(child2);
                                this.Help.Add(element2);
                            }
                        } 
                        break;
                    // Every grandchild of "documentation" is loaded as a content entry, again
                    // without checking its name.
                    case "documentation":
                        {
                            foreach (PatternInstanceElement child2 in child.Children)
                            {
                                DocumentationContentElement element2 = new DocumentationContentElement();
                                element2.LoadFrom(child2);
                                this.Documentation.Add(element2);
                            }
                        }
                        break;
                }

            }
            

        }

        #endregion

        #region ToPatternInstance

        /// <summary>
        /// Writes this element into a pattern node whose Type must be "Variable". The node's
        /// Initialize runs first, then a serializing marker is set silently and each non-default,
        /// non-null setting is written, followed by the child nodes. The marker is reset at the
        /// end.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "Variable")
            {
                throw new PatternInstanceException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Variable"));
            }

            element.Initialize();
            // The marker is set at the start and reset at the end, so it is present on the node
            // only while the attributes and children below are being written.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Order follows LoadFrom, and the names match what LoadFrom reads, except the three
            // reference flags noted there.
            this.SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);
            this.SaveAttribute(element, "description", this.m_Description, this.m_IsDescriptionDefault);
            this.SaveAttribute(element, "descriptionType", this.m_DescriptionType, this.m_IsDescriptionTypeDefault);
            // The reference is written, not the object. A Domain assigned through the setter
            // already has a matching reference built there.
            this.SaveAttribute(element, "domainReference", this.m_DomainReference, this.m_IsDomainDefault);
            this.SaveAttribute(element, "basedOnReference", this.m_BasedOnReference, this.m_IsBasedOnDefault);
            this.SaveAttribute(element, "SDT", this.m_SDT, this.m_IsSDTDefault);
            this.SaveAttribute(element, "externalObjectReference", this.m_ExternalObjectReference, this.m_IsExternalObjectDefault);
            this.SaveAttribute(element, "dataType", this.m_DataType, this.m_IsDataTypeDefault);
            this.SaveAttribute(element, "length", this.m_Length, this.m_IsLengthDefault);
            this.SaveAttribute(element, "decimals", this.m_Decimals, this.m_IsDecimalsDefault);
            this.SaveAttribute(element, "signed", this.m_Signed, this.m_IsSignedDefault);
            this.SaveAttribute(element, "collection", this.m_Collection, this.m_IsCollectionDefault);
            this.SaveAttribute(element, "dimension", this.m_Dimension, this.m_IsDimensionDefault);
            this.SaveAttribute(element, "rows", this.m_Rows, this.m_IsRowsDefault);
            this.SaveAttribute(element, "columns", this.m_Columns, this.m_IsColumnsDefault);
            this.SaveAttribute(element, "loadCode", this.m_LoadCode, this.m_IsLoadCodeDefault);
            this.SaveAttribute(element, "visible", this.m_Visible, this.m_IsVisibleDefault);
            this.SaveAttribute(element, "invisibleProgrammingStyle", this.m_InvisibleProgrammingStyle, this.m_IsInvisibleProgrammingStyleDefault);
            this.SaveAttribute(element, "excelVisible", this.m_ExcelVisible, this.m_IsExcelVisibleDefault);
            this.SaveAttribute(element, "format", this.m_Format, this.m_IsFormatDefault);
            this.SaveAttribute(element, "readOnly", this.m_ReadOnly, this.m_IsReadOnlyDefault);
            this.SaveAttribute(element, "isPassword", this.m_IsPassword, this.m_IsIsPasswordDefault);
            this.SaveAttribute(element, "tooltipText", this.m_TooltipText, this.m_IsTooltipTextDefault);
            this.SaveAttribute(element, "tooltipTextType", this.m_TooltipTextType, this.m_IsTooltipTextTypeDefault);
            this.SaveAttribute(element, "width", this.m_Width, this.m_IsWidthDefault);
            this.SaveAttribute(element, "height", this.m_Height, this.m_IsHeightDefault);
            this.SaveAttribute(element, "extend", this.m_Extend, this.m_IsExtendDefault);
            this.SaveAttribute(element, "descriptionPosition", this.m_DescriptionPosition, this.m_IsDescriptionPositionDefault);
            this.SaveAttribute(element, "horizontalAlignment", this.m_HorizontalAlignment, this.m_IsHorizontalAlignmentDefault);
            this.SaveAttribute(element, "verticalAlignment", this.m_VerticalAlignment, this.m_IsVerticalAlignmentDefault);
            this.SaveAttribute(element, "picture", this.m_Picture, this.m_IsPictureDefault);
            this.SaveAttribute(element, "themeClass", this.m_ThemeClass, this.m_IsThemeClassDefault);
            this.SaveAttribute(element, "attributeCellThemeClass", this.m_AttributeCellThemeClass, this.m_IsAttributeCellThemeClassDefault);
            this.SaveAttribute(element, "labelThemeClass", this.m_LabelThemeClass, this.m_IsLabelThemeClassDefault);
            this.SaveAttribute(element, "labelCellThemeClass", this.m_LabelCellThemeClass, this.m_IsLabelCellThemeClassDefault);
            this.SaveAttribute(element, "gridLoadControl", this.m_GridLoadControl, this.m_IsGridLoadControlDefault);
            this.SaveAttribute(element, "hideable", this.m_Hideable, this.m_IsHideableDefault);
            this.SaveAttribute(element, "lock", this.m_Lock, this.m_IsLockDefault);
            this.SaveAttribute(element, "sortable", this.m_Sortable, this.m_IsSortableDefault);
            this.SaveAttribute(element, "resizable", this.m_Resizable, this.m_IsResizableDefault);
            this.SaveAttribute(element, "menuDisabled", this.m_MenuDisabled, this.m_IsMenuDisabledDefault);
            this.SaveAttribute(element, "headerGroup", this.m_HeaderGroup, this.m_IsHeaderGroupDefault);

            // Child nodes are added only for present children, so an element without a Link writes
            // no "link" node and LoadFrom leaves Link null on reload.
            if (m_Link != null)
            {
                PatternInstanceElement child = element.Children.AddNewElement("link");
                this.m_Link.SaveTo(child);
            }

            if (m_ControlInfo != null)
            {
                PatternInstanceElement child = element.Children.AddNewElement("controlInfo");
                this.m_ControlInfo.SaveTo(child);
            }

            if (m_Prompt != null)
            {
                PatternInstanceElement child = element.Children.AddNewElement("prompt");
                this.m_Prompt.SaveTo(child);
            }

            // A "help" node is added only when there is at least one paragraph. With two
            // paragraphs, one "help" node holds two "paragraph" nodes in list order.
            if (m_Help != null)
            {
                if (m_Help.Count > 0)
                {
                    element.Children.AddNewElement("help");
                    foreach (HelpParagraphElement element1 in this.Help)
                    {
                        // The help node is found again by name for each paragraph, then a new
                        // "paragraph" node is appended under it.
                        PatternInstanceElement child = element.Children["help"].Children.AddNewElement("paragraph");
                        element1.SaveTo(child);
                    }
                }
            }

            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                    foreach (DocumentationContentElement element1 in this.Documentation)
                    {
                        // Same layout for documentation: each entry becomes a "content" node under
                        // the single "documentation" node.
                        PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                        element1.SaveTo(child);
                    }
                }
            }


            // Taken after the node has been filled, so InternalPath reflects the node that was
            // just written.
            this.m_InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes the attribute only when it is non-default and non-null. For example,
        /// ("themeClass", null, false) writes nothing and ("signed", false, false) writes false,
        /// while any value with the flag true is skipped.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Copies through the public setters, so every default flag in the clone is false even
        /// where the source still had defaults. A source whose Dimension was never set saves
        /// nothing for it, while its clone saves "dimension" = "Scalar". Parent, InternalPath and
        /// ElementName are not copied, and children are copied through their own Clone.
        /// </summary>
        public VariableElement Clone()
        {
            VariableElement element = new VariableElement();
            element.Name = this.Name;
            element.Description = this.Description;
            element.DescriptionType = this.DescriptionType;
            // Reading this.Domain may resolve the reference through Instance, so a loaded source
            // without a Parent throws here. The clone receives the object and builds its own
            // reference in the setter.
            element.Domain = this.Domain;
            element.BasedOn = this.BasedOn;
            element.SDT = this.SDT;
            element.ExternalObject = this.ExternalObject;
            element.DataType = this.DataType;
            element.Length = this.Length;
            element.Decimals = this.Decimals;
            element.Signed = this.Signed;
            element.Collection = this.Collection;
            element.Dimension = this.Dimension;
            element.Rows = this.Rows;
            element.Columns = this.Columns;
            element.LoadCode = this.LoadCode;
            element.Visible = this.Visible;
            element.InvisibleProgrammingStyle = this.InvisibleProgrammingStyle;
            element.ExcelVisible = this.ExcelVisible;
            element.Format = this.Format;
            element.ReadOnly = this.ReadOnly;
            element.IsPassword = this.IsPassword;
            element.TooltipText = this.TooltipText;
            element.TooltipTextType = this.TooltipTextType;
            element.Width = this.Width;
            element.Height = this.Height;
            element.Extend = this.Extend;
            element.DescriptionPosition = this.DescriptionPosition;
            element.HorizontalAlignment = this.HorizontalAlignment;
            element.VerticalAlignment = this.VerticalAlignment;
            element.Picture = this.Picture;
            element.ThemeClass = this.ThemeClass;
            element.AttributeCellThemeClass = this.AttributeCellThemeClass;
            element.LabelThemeClass = this.LabelThemeClass;
            element.LabelCellThemeClass = this.LabelCellThemeClass;
            element.GridLoadControl = this.GridLoadControl;
            element.Hideable = this.Hideable;
            element.Lock = this.Lock;
            element.Sortable = this.Sortable;
            element.Resizable = this.Resizable;
            element.MenuDisabled = this.MenuDisabled;
            element.HeaderGroup = this.HeaderGroup;
            // Only present children are cloned. The setters then parent each copy to the new
            // element.
            if (this.Link != null)
            {
                element.Link = this.Link.Clone();
            }
            if (this.ControlInfo != null)
            {
                element.ControlInfo = this.ControlInfo.Clone();
            }
            if (this.Prompt != null)
            {
                element.Prompt = this.Prompt.Clone();
            }
            // Each help paragraph is cloned and appended in the same order to the clone's fresh
            // Help container.
            foreach (HelpParagraphElement helpparagraph in this.Help)
            {
                element.Help.Add(helpparagraph.Clone());
            }
            foreach (DocumentationContentElement docucontent in this.Documentation)
            {
                element.Documentation.Add(docucontent.Clone());
            }

            return element;
        }

        /// <summary>
        /// Explicit interface member that returns the typed Clone through the interface.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region GetElement

        /// <summary>
        /// Consumes the path list in place: each level removes its leading segment before passing
        /// the rest down, so the caller's list is shortened. An empty path returns this element
        /// itself.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName;
            int index;

            // Splits the first segment into a child name and an index. The index is used only for
            // help paragraphs and documentation entries.
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out index);

            path.RemoveAt(0);

            switch (childName)
            {
                // A missing Link returns null rather than throwing. Any remaining segments go to
                // the link's own GetElement.
                case "link":
                    {
                        if (this.Link != null)
                        {
                            return this.Link.GetElement(path);
                        }
                        else
                        {
                            return null;
                        }
                    }
                case "controlInfo":
                    {
                        if( this.ControlInfo != null )
                        {
                            return this.ControlInfo.GetElement(path);
                        }
                        else
                        {
                            return null;
                        }
                    }
                case "prompt":
                    {
                        if (this.Prompt != null)
                        {
                            return this.Prompt.GetElement(path);
                        }
                        else
                        {
                            return null;
                        }
                    }
                // "help" alone returns the container. Otherwise the next segment must name
                // "paragraph", or PatternInstanceException is thrown. With two paragraphs, index 1
                // continues into the second paragraph, while index 2 or a negative index returns
                // null.
                case "help":
                {
                    if (path.Count == 0)
                    {
                        return this.Help;
                    }
                    else
                    {
                        string childName1;
                        int index1;

                        PXWorkWithInstance.ParseChildPath(path[0], out childName1, out index1);

                        if (childName1 != "paragraph")
                        {
                            throw new PatternInstanceException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName + "/" + childName1, this.GetType()));
                        }

                        // The paragraph segment is removed before recursing, so the paragraph sees
                        // only what follows it.
                        path.RemoveAt(0);

                        if ((this.Help != null) && (index1 >= 0) && (index1 < this.Help.Count))
                        {
                            return this.Help[index1].GetElement(path);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                // Same scheme for documentation, with "content" as the required segment name and
                // the index range-checked against the entry count.
                case "documentation":
                {
                    if (path.Count == 0)
                    {
                        return this.Documentation;
                    }
                    else
                    {
                        string childName1;
                        int index1;

                        PXWorkWithInstance.ParseChildPath(path[0], out childName1, out index1);

                        if (childName1 != "content")
                        {
                            throw new PatternInstanceException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName + "/" + childName1, this.GetType()));
                        }

                        path.RemoveAt(0);

                        if ((this.Documentation != null) && (index1 >= 0) && (index1 < this.Documentation.Count))
                        {
                            return this.Documentation[index1].GetElement(path);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            // Reached only for a name not matched above. The exception message carries the
            // unmatched name and this type.
            throw new PatternInstanceException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        #endregion

        #region Object

        /// <summary>
        /// Shows the variable's name. A null Name formats as an empty string rather than throwing.
        /// </summary>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
        }

        #endregion
    }
}
