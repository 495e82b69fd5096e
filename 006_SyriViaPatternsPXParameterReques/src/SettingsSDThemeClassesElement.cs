/*
 * Holds the seventeen theme class names used by the Smart Devices output of a parameter request
 * pattern and moves them to and from a pattern instance element of type SDThemeClasses. Every
 * class name has a companion flag recording whether it is still at its default. The public setters
 * clear that flag, LoadFrom copies the value and the flag for each name from the element's
 * attributes, and SaveTo writes back only names that are non-default and non-null. Several names
 * come in plain and Tab variants, such as Label and TabLabel or Group and TabGroup, each stored
 * and saved independently. Settings is reached through the parent settings object, and no child
 * elements are exposed for path lookups.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Common;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class SettingsSDThemeClassesElement : IPXParameterRequestSettingsElement
    {
        #region Attributes And Properties

        /// <summary>
        /// Initialize sets it to "&lt;Unknown&gt;" and LoadFrom overwrites it with the element's
        /// Name.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Button, Image and Label start as null rather than as a class name. Because SaveAttribute
        /// skips null values, these three reach the element only after being set to a non-null
        /// string.
        /// </summary>
        private string m_Button;
        private bool m_IsButtonDefault;

        private string m_Image;
        private bool m_IsImageDefault;

        private string m_Label;
        private bool m_IsLabelDefault;

        /// <summary>
        /// Every remaining field below starts with a class name string and a true default flag, so
        /// until something is assigned or loaded, SaveTo writes none of them.
        /// </summary>
        private string m_TabLabel;
        private bool m_IsTabLabelDefault;

        private string m_Attribute;
        private bool m_IsAttributeDefault;

        private string m_MemoAttribute;
        private bool m_IsMemoAttributeDefault;

        private string m_TabMemoAttribute;
        private bool m_IsTabMemoAttributeDefault;

        private string m_CheckBox;
        private bool m_IsCheckBoxDefault;

        private string m_TabCheckBox;
        private bool m_IsTabCheckBoxDefault;

        private string m_RadioButton;
        private bool m_IsRadioButtonDefault;

        private string m_TabRadioButton;
        private bool m_IsTabRadioButtonDefault;

        private string m_TabAttribute;
        private bool m_IsTabAttributeDefault;

        private string m_DataCategoryText;
        private bool m_IsDataCategoryTextDefault;

        private string m_TabDataCategoryText;
        private bool m_IsTabDataCategoryTextDefault;

        /// <summary>
        /// Rectangle and Group start with the same text but keep separate flags. Assigning Group
        /// leaves Rectangle at its default, and the reverse also holds.
        /// </summary>
        private string m_Rectangle;
        private bool m_IsRectangleDefault;

        private string m_Group;
        private bool m_IsGroupDefault;

        private string m_TabGroup;
        private bool m_IsTabGroupDefault;

        /// <summary>
        /// The owning settings object. It can be assigned only from inside the assembly, and the
        /// Settings property depends on it being present.
        /// </summary>
        private PXParameterRequestSettings m_Parent;

        private string m_InternalPath;

        public SettingsSDThemeClassesElement()
        {
            this.Initialize();
        }

        /// <summary>
        /// Resets all seventeen names to their initial values and marks each one as default. A
        /// SaveTo right after Initialize therefore writes no theme attributes. LoadFrom runs it
        /// before reading the element.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Button = null;
            m_IsButtonDefault = true;

            m_Image = null;
            m_IsImageDefault = true;

            m_Label = null;
            m_IsLabelDefault = true;

            m_TabLabel = "TabLabel";
            m_IsTabLabelDefault = true;

            m_Attribute = "Attribute";
            m_IsAttributeDefault = true;

            m_MemoAttribute = "MemoAttribute";
            m_IsMemoAttributeDefault = true;

            m_TabMemoAttribute = "TabMemoAttribute";
            m_IsTabMemoAttributeDefault = true;

            m_CheckBox = "CheckBox";
            m_IsCheckBoxDefault = true;

            m_TabCheckBox = "TabCheckBox";
            m_IsTabCheckBoxDefault = true;

            m_RadioButton = "RadioButton";
            m_IsRadioButtonDefault = true;

            m_TabRadioButton = "TabRadioButton";
            m_IsTabRadioButtonDefault = true;

            m_TabAttribute = "TabAttribute";
            m_IsTabAttributeDefault = true;

            m_DataCategoryText = "data_category_text";
            m_IsDataCategoryTextDefault = true;

            m_TabDataCategoryText = "TabCategoryText";
            m_IsTabDataCategoryTextDefault = true;

            m_Rectangle = "Group";
            m_IsRectangleDefault = true;

            m_Group = "Group";
            m_IsGroupDefault = true;

            m_TabGroup = "TabGroup";
            m_IsTabGroupDefault = true;
        }

        /// <summary>
        /// Reads Settings from the parent through the interface. A null Parent makes this throw
        /// NullReferenceException.
        /// </summary>
        public PXParameterRequestSettings Settings
        {
            get { return ((IPXParameterRequestSettingsElement)this.Parent).Settings; }
        }

        public PXParameterRequestSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit interface implementation that returns the same typed parent for callers holding
        /// only the interface.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Assigning clears the flag even when the value is null. For example, Button = null marks
        /// it non-default, yet SaveAttribute still writes nothing because the value is null.
        /// </summary>
        public string Button
        {
            get { return m_Button; }
            set
            {
                m_Button = value;
                m_IsButtonDefault = false;
            }
        }

        public string Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                m_IsImageDefault = false;
            }
        }

        /// <summary>
        /// Label has a null initial value like Button. Setting it to a non-null class name is what
        /// makes SaveTo emit a Label attribute.
        /// </summary>
        public string Label
        {
            get { return m_Label; }
            set
            {
                m_Label = value;
                m_IsLabelDefault = false;
            }
        }

        /// <summary>
        /// TabLabel is separate from Label. It starts as a non-null name, so setting it to that
        /// same text is enough to have it written.
        /// </summary>
        public string TabLabel
        {
            get { return m_TabLabel; }
            set
            {
                m_TabLabel = value;
                m_IsTabLabelDefault = false;
            }
        }

        /// <summary>
        /// The setters from here on follow one rule: store the value and mark it non-default,
        /// whether or not it differs from what was held.
        /// </summary>
        public string Attribute
        {
            get { return m_Attribute; }
            set
            {
                m_Attribute = value;
                m_IsAttributeDefault = false;
            }
        }


        public string MemoAttribute
        {
            get { return m_MemoAttribute; }
            set
            {
                m_MemoAttribute = value;
                m_IsMemoAttributeDefault = false;
            }
        }


        public string TabMemoAttribute
        {
            get { return m_TabMemoAttribute; }
            set
            {
                m_TabMemoAttribute = value;
                m_IsTabMemoAttributeDefault = false;
            }
        }

        public string CheckBox
        {
            get { return m_CheckBox; }
            set
            {
                m_CheckBox = value;
                m_IsCheckBoxDefault = false;
            }
        }

        public string TabCheckBox
        {
            get { return m_TabCheckBox; }
            set
            {
                m_TabCheckBox = value;
                m_IsTabCheckBoxDefault = false;
            }
        }

        public string RadioButton
        {
            get { return m_RadioButton; }
            set
            {
                m_RadioButton = value;
                m_IsRadioButtonDefault = false;
            }
        }

        public string TabRadioButton
        {
            get { return m_TabRadioButton; }
            set
            {
                m_TabRadioButton = value;
                m_IsTabRadioButtonDefault = false;
            }
        }

        /// <summary>
        /// TabAttribute is independent of Attribute; each keeps its own value and flag and is saved
        /// separately.
        /// </summary>
        public string TabAttribute
        {
            get { return m_TabAttribute; }
            set
            {
                m_TabAttribute = value;
                m_IsTabAttributeDefault = false;
            }
        }

        public string DataCategoryText
        {
            get { return m_DataCategoryText; }
            set
            {
                m_DataCategoryText = value;
                m_IsDataCategoryTextDefault = false;
            }
        }

        public string TabDataCategoryText
        {
            get { return m_TabDataCategoryText; }
            set
            {
                m_TabDataCategoryText = value;
                m_IsTabDataCategoryTextDefault = false;
            }
        }


        /// <summary>
        /// Assigning Rectangle does not affect Group even though both start with the same text.
        /// </summary>
        public string Rectangle
        {
            get { return m_Rectangle; }
            set
            {
                m_Rectangle = value;
                m_IsRectangleDefault = false;
            }
        }

        public string Group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                m_IsGroupDefault = false;
            }
        }

        public string TabGroup
        {
            get { return m_TabGroup; }
            set
            {
                m_TabGroup = value;
                m_IsTabGroupDefault = false;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Rejects any element whose Type is not "SDThemeClasses" with PatternInstanceException.
        /// Each attribute name matches the property it fills, and both the value and the element's
        /// default state are copied. An attribute left at default on the element therefore stays
        /// unwritten on the next SaveTo.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "SDThemeClasses") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "SDThemeClasses"));

            Initialize();
            m_ElementName = element.Name;
            // The three names that start as null here take whatever value the element holds, so
            // after loading they may be non-null while still flagged default.
            m_Button = element.Attributes.GetPropertyValue<string>("Button");
            m_IsButtonDefault = element.Attributes.IsPropertyDefault("Button");
            m_Image = element.Attributes.GetPropertyValue<string>("Image");
            m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
            m_Label = element.Attributes.GetPropertyValue<string>("Label");
            m_IsLabelDefault = element.Attributes.IsPropertyDefault("Label");
            m_TabLabel = element.Attributes.GetPropertyValue<string>("TabLabel");
            m_IsTabLabelDefault = element.Attributes.IsPropertyDefault("TabLabel");
            m_Attribute = element.Attributes.GetPropertyValue<string>("Attribute");
            m_IsAttributeDefault = element.Attributes.IsPropertyDefault("Attribute");
            m_MemoAttribute = element.Attributes.GetPropertyValue<string>("MemoAttribute");
            m_IsMemoAttributeDefault = element.Attributes.IsPropertyDefault("MemoAttribute");
            m_TabMemoAttribute = element.Attributes.GetPropertyValue<string>("TabMemoAttribute");
            m_IsTabMemoAttributeDefault = element.Attributes.IsPropertyDefault("TabMemoAttribute");
            m_CheckBox = element.Attributes.GetPropertyValue<string>("CheckBox");
            m_IsCheckBoxDefault = element.Attributes.IsPropertyDefault("CheckBox");
            m_TabCheckBox = element.Attributes.GetPropertyValue<string>("TabCheckBox");
            m_IsTabCheckBoxDefault = element.Attributes.IsPropertyDefault("TabCheckBox");
            m_RadioButton = element.Attributes.GetPropertyValue<string>("RadioButton");
            m_IsRadioButtonDefault = element.Attributes.IsPropertyDefault("RadioButton");
            m_TabRadioButton = element.Attributes.GetPropertyValue<string>("TabRadioButton");
            m_IsTabRadioButtonDefault = element.Attributes.IsPropertyDefault("TabRadioButton");
            m_TabAttribute = element.Attributes.GetPropertyValue<string>("TabAttribute");
            m_IsTabAttributeDefault = element.Attributes.IsPropertyDefault("TabAttribute");
            m_DataCategoryText = element.Attributes.GetPropertyValue<string>("DataCategoryText");
            m_IsDataCategoryTextDefault = element.Attributes.IsPropertyDefault("DataCategoryText");
            m_TabDataCategoryText = element.Attributes.GetPropertyValue<string>("TabDataCategoryText");
            m_IsTabDataCategoryTextDefault = element.Attributes.IsPropertyDefault("TabDataCategoryText");
            m_Rectangle = element.Attributes.GetPropertyValue<string>("Rectangle");
            m_IsRectangleDefault = element.Attributes.IsPropertyDefault("Rectangle");
            m_Group = element.Attributes.GetPropertyValue<string>("Group");
            m_IsGroupDefault = element.Attributes.IsPropertyDefault("Group");
            m_TabGroup = element.Attributes.GetPropertyValue<string>("TabGroup");
            m_IsTabGroupDefault = element.Attributes.IsPropertyDefault("TabGroup");
        }

        /// <summary>
        /// Uses the same type check as LoadFrom, so an object loaded from one SDThemeClasses
        /// element can only be saved to another of that type.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "SDThemeClasses") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "SDThemeClasses"));

            // The target is initialized first, then the serializing property is set for the
            // duration of the seventeen writes. It is silently reset only after InternalPath has
            // been copied back.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Attributes are written in declaration order. Each call writes only if the flag is
            // cleared and the value is non-null, so a default Button with a null value produces no
            // attribute.
            SaveAttribute(element, "Button", m_Button, m_IsButtonDefault);
            SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
            SaveAttribute(element, "Label", m_Label, m_IsLabelDefault);
            SaveAttribute(element, "TabLabel", m_TabLabel, m_IsTabLabelDefault);
            SaveAttribute(element, "Attribute", m_Attribute, m_IsAttributeDefault);
            SaveAttribute(element, "MemoAttribute", m_MemoAttribute, m_IsMemoAttributeDefault);
            SaveAttribute(element, "TabMemoAttribute", m_TabMemoAttribute, m_IsTabMemoAttributeDefault);
            SaveAttribute(element, "CheckBox", m_CheckBox, m_IsCheckBoxDefault);
            SaveAttribute(element, "TabCheckBox", m_TabCheckBox, m_IsTabCheckBoxDefault);
            SaveAttribute(element, "RadioButton", m_RadioButton, m_IsRadioButtonDefault);
            SaveAttribute(element, "TabRadioButton", m_TabRadioButton, m_IsTabRadioButtonDefault);
            SaveAttribute(element, "TabAttribute", m_TabAttribute, m_IsTabAttributeDefault);
            SaveAttribute(element, "DataCategoryText", m_DataCategoryText, m_IsDataCategoryTextDefault);
            SaveAttribute(element, "TabDataCategoryText", m_TabDataCategoryText, m_IsTabDataCategoryTextDefault);
            SaveAttribute(element, "Rectangle", m_Rectangle, m_IsRectangleDefault);
            SaveAttribute(element, "Group", m_Group, m_IsGroupDefault);
            SaveAttribute(element, "TabGroup", m_TabGroup, m_IsTabGroupDefault);

            // Copies the element's path onto this object once the attributes are written.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes nothing for default values and nothing for null values. Only an explicitly set,
        /// non-null class name is stored under its attribute name.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault)
            {
                if (attValue != null) element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through the setters, so all seventeen default flags on it are cleared. A
        /// SaveTo from the copy then writes every non-null name; Button, Image and Label are
        /// written only if they hold a value. Parent, ElementName and InternalPath are left unset
        /// on the copy.
        /// </summary>
        public SettingsSDThemeClassesElement Clone()
        {
            return new SettingsSDThemeClassesElement()
            {
                Button = this.Button,
                Image = this.Image,
                Label = this.Label,
                TabLabel = this.TabLabel,
                Attribute = this.Attribute,
                MemoAttribute = this.MemoAttribute,
                TabMemoAttribute = this.TabMemoAttribute,
                CheckBox = this.CheckBox,
                TabCheckBox = this.TabCheckBox,
                RadioButton = this.RadioButton,
                TabRadioButton = this.TabRadioButton,
                TabAttribute = this.TabAttribute,
                DataCategoryText = this.DataCategoryText,
                TabDataCategoryText = this.TabDataCategoryText,

                Rectangle = this.Rectangle,
                Group = this.Group,
                TabGroup = this.TabGroup
            };
        }

        /// <summary>
        /// Satisfies the interface by returning the typed copy.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Get/Set Element Path

        /// <summary>
        /// An empty path resolves to this object. Because the theme classes element has no
        /// children, any non-empty path throws PatternInstanceException naming its first segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) return this;
            string childName = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        #endregion

        /// <summary>
        /// Display text fixed for this element type and independent of the stored class names.
        /// </summary>
        public override string ToString()
        {
            return "Smart Devices Theme Classes";
        }
    }
}
