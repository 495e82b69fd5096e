using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Holds the settings of one ControlInfo pattern element. Each setting has an Is...Default flag
    /// that stays true until a setter or LoadFrom changes it. Only settings whose flag is false are
    /// written back by SaveTo.
    /// </summary>
    public class ControlInfoElement : IPXWorkWithInstanceElement
    {
        #region Constructor

        public ControlInfoElement()
        {
            Initialize();
        }

        #endregion

        #region Members

        private string m_ControlType;
        private bool m_IsControlTypeDefault;
        private bool m_AutoGrow;
        private bool m_IsAutoGrowDefault;
        private string m_Suggest;
        private bool m_IsSuggestDefault;
        private Artech.Genexus.Common.Objects.Attribute m_ItemValue;
        private Artech.Architecture.Common.Objects.KBObjectReference m_ItemValueReference;
        private bool m_IsItemValueDefault;
        private Artech.Genexus.Common.Objects.Attribute m_ItemDescription;
        private Artech.Architecture.Common.Objects.KBObjectReference m_ItemDescriptionReference;
        private bool m_IsItemDescriptionDefault;
        private string m_InstantiatedAttributes;
        private bool m_IsInstantiatedAttributesDefault;
        private string m_Conditions;
        private bool m_IsConditionsDefault;
        private bool m_EmptyItem;
        private bool m_IsEmptyItemDefault;
        private string m_EmptyItemText;
        private bool m_IsEmptyItemTextDefault;
        private string m_InputType;
        private bool m_IsInputTypeDefault;
        private string m_FilterOperator;
        private bool m_IsFilterOperatorDefault;
        private bool m_CaseSensitive;
        private bool m_IsCaseSensitiveDefault;
        private int m_SuggestMaxItems;
        private bool m_IsSuggestMaxItemsDefault;
        private bool m_SortDescriptions;
        private bool m_IsSortDescriptionsDefault;
        private string m_RadioDirection;
        private bool m_IsRadioDirectionDefault;
        private string m_ControlTitle;
        private bool m_IsControlTitleDefault;
        private string m_CheckedValue;
        private bool m_IsCheckedValueDefault;
        private string m_UncheckValue;
        private bool m_IsUncheckValueDefault;
        private string m_Display;
        private bool m_IsDisplayDefault;
        private string m_ContentType;
        private bool m_IsContentTypeDefault;
        private string m_Target;
        private bool m_IsTargetDefault;
        private bool m_DatePicker;
        private bool m_IsDatePickerDefault;
        private bool m_DisplayFlat;
        private bool m_IsDisplayFlatDefault;
        private string m_RowIndex;
        private bool m_IsRowIndexDefault;
        private string m_ColumnIndex;
        private bool m_IsColumnIndexDefault;
        private ControlInfoValuesElement m_ControlInfoValues;
        private DocumentationElement m_Documentation;

        #endregion

        #region Properties

        /// <summary>
        /// Restores every setting to its default, with all flags true. It is called by the
        /// constructor and by LoadFrom. The values-element is cleared and a new, empty
        /// documentation collection is created, owned by this element and named "documentation".
        /// </summary>
        public void Initialize()
        {
            m_ControlType = "Edit";
            m_IsControlTypeDefault = true;
            m_AutoGrow = false;
            m_IsAutoGrowDefault = true;
            m_Suggest = "No";
            m_IsSuggestDefault = true;
            m_ItemValue = null;
            m_ItemValueReference = null;
            m_IsItemValueDefault = true;
            m_ItemDescription = null;
            m_ItemDescriptionReference = null;
            m_IsItemDescriptionDefault = true;
            m_InstantiatedAttributes = "";
            m_IsInstantiatedAttributesDefault = true;
            m_Conditions = "";
            m_IsConditionsDefault = true;
            m_EmptyItem = false;
            m_IsEmptyItemDefault = true;
            m_EmptyItemText = "GX_EmptyItemText";
            m_IsEmptyItemTextDefault = true;
            m_InputType = "Values";
            m_IsInputTypeDefault = true;
            m_FilterOperator = "Begins with";
            m_IsFilterOperatorDefault = true;
            m_CaseSensitive = false;
            m_IsCaseSensitiveDefault = true;
            m_SuggestMaxItems = 5;
            m_IsSuggestMaxItemsDefault = true;
            m_SortDescriptions = true;
            m_IsSortDescriptionsDefault = true;
            m_RadioDirection = "Vertical";
            m_IsRadioDirectionDefault = true;
            m_ControlTitle = "";
            m_IsControlTitleDefault = true;
            m_CheckedValue = "";
            m_IsCheckedValueDefault = true;
            m_UncheckValue = "";
            m_IsUncheckValueDefault = true;
            m_Display = "Inline";
            m_IsDisplayDefault = true;
            m_ContentType = "";
            m_IsContentTypeDefault = true;
            m_Target = "Self";
            m_IsTargetDefault = true;
            m_DatePicker = true;
            m_IsDatePickerDefault = true;
            m_DisplayFlat = false;
            m_IsDisplayFlatDefault = true;
            m_RowIndex = "";
            m_IsRowIndexDefault = true;
            m_ColumnIndex = "";
            m_IsColumnIndexDefault = true;
            m_ControlInfoValues = null;
            // After Initialize, Documentation is never null, so callers can add to it without
            // checking.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Resolved through Parent on every call. It needs Parent to be set, which also applies to
        /// the lazy ItemValue and ItemDescription lookups.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return Parent.Instance; }
        }

        private IPXWorkWithInstanceElement m_Parent;
        public IPXWorkWithInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }

        public string ControlType
        {
            get
            {
                return m_ControlType;
            }
            set
            {
                m_ControlType = value;
                m_IsControlTypeDefault = false;
            }
        }

        public bool AutoGrow
        {
            get
            {
                return m_AutoGrow;
            }
            set
            {
                m_AutoGrow = value;
                m_IsAutoGrowDefault = false;
            }
        }

        public string Suggest
        {
            get
            {
                return m_Suggest;
            }
            set
            {
                m_Suggest = value;
                m_IsSuggestDefault = false;
            }
        }

        public Artech.Genexus.Common.Objects.Attribute ItemValue
        {
            get
            {
                // Only the reference is kept after LoadFrom. The attribute object is looked up in
                // Instance.Model on first read and cached. Later reads return the cached object
                // until the setter replaces it.
                if (m_ItemValue == null && m_ItemValueReference != null)
                {
                    m_ItemValue = (Artech.Genexus.Common.Objects.Attribute)m_ItemValueReference.GetKBObject(Instance.Model);
                }
                return m_ItemValue;
            }
            set
            {
                m_ItemValue = value;
                // The setter keeps the attribute and its reference together, because SaveTo writes
                // only the reference. Setting null clears both, and SaveAttribute then writes
                // nothing for it.
                m_ItemValueReference = value != null ? new KBObjectReference(value) : null;
                m_IsItemValueDefault = false;
            }
        }

        public Artech.Genexus.Common.Objects.Attribute ItemDescription
        {
            get
            {
                // Same lazy lookup and caching as ItemValue, using the description reference.
                if (m_ItemDescription == null && m_ItemDescriptionReference != null)
                {
                    m_ItemDescription = (Artech.Genexus.Common.Objects.Attribute)m_ItemDescriptionReference.GetKBObject(Instance.Model);
                }
                return m_ItemDescription;
            }
            set
            {
                m_ItemDescription = value;
                // Kept in step with the attribute for the same reason as ItemValue, since only the
                // reference is saved.
                m_ItemDescriptionReference = value != null ? new KBObjectReference(value) : null;
                m_IsItemDescriptionDefault = false;
            }
        }

        public string InstantiatedAttributes
        {
            get
            {
                return m_InstantiatedAttributes;
            }
            set
            {
                m_InstantiatedAttributes = value;
                m_IsInstantiatedAttributesDefault = false;
            }
        }

        public string Conditions
        {
            get
            {
                return m_Conditions;
            }
            set
            {
                m_Conditions = value;
                m_IsConditionsDefault = false;
            }
        }

        public bool EmptyItem
        {
            get
            {
                return m_EmptyItem;
            }
            set
            {
                m_EmptyItem = value;
                m_IsEmptyItemDefault = false;
            }
        }

        public string EmptyItemText
        {
            get
            {
                return m_EmptyItemText;
            }
            set
            {
                m_EmptyItemText = value;
                m_IsEmptyItemTextDefault = false;
            }
        }

        public string InputType
        {
            get
            {
                return m_InputType;
            }
            set
            {
                m_InputType = value;
                m_IsInputTypeDefault = false;
            }
        }

        public string FilterOperator
        {
            get
            {
                return m_FilterOperator;
            }
            set
            {
                m_FilterOperator = value;
                m_IsFilterOperatorDefault = false;
            }
        }

        public bool CaseSensitive
        {
            get
            {
                return m_CaseSensitive;
            }
            set
            {
                m_CaseSensitive = value;
                m_IsCaseSensitiveDefault = false;
            }
        }

        public int SuggestMaxItems
        {
            get
            {
                return m_SuggestMaxItems;
            }
            set
            {
                m_SuggestMaxItems = value;
                m_IsSuggestMaxItemsDefault = false;
            }
        }

        public bool SortDescriptions
        {
            get
            {
                return m_SortDescriptions;
            }
            set
            {
                m_SortDescriptions = value;
                m_IsSortDescriptionsDefault = false;
            }
        }

        public string RadioDirection
        {
            get
            {
                return m_RadioDirection;
            }
            set
            {
                m_RadioDirection = value;
                m_IsRadioDirectionDefault = false;
            }
        }

        public string ControlTitle
        {
            get
            {
                return m_ControlTitle;
            }
            set
            {
                m_ControlTitle = value;
                m_IsControlTitleDefault = false;
            }
        }

        public string CheckedValue
        {
            get
            {
                return m_CheckedValue;
            }
            set
            {
                m_CheckedValue = value;
                m_IsCheckedValueDefault = false;
            }
        }

        public string UncheckValue
        {
            get
            {
                return m_UncheckValue;
            }
            set
            {
                m_UncheckValue = value;
                m_IsUncheckValueDefault = false;
            }
        }

        public string Display
        {
            get
            {
                return m_Display;
            }
            set
            {
                m_Display = value;
                m_IsDisplayDefault = false;
            }
        }

        public string ContentType
        {
            get
            {
                return m_ContentType;
            }
            set
            {
                m_ContentType = value;
                m_IsContentTypeDefault = false;
            }
        }

        public string Target
        {
            get
            {
                return m_Target;
            }
            set
            {
                m_Target = value;
                m_IsTargetDefault = false;
            }
        }

        public bool DatePicker
        {
            get
            {
                return m_DatePicker;
            }
            set
            {
                m_DatePicker = value;
                m_IsDatePickerDefault = false;
            }
        }

        public bool DisplayFlat
        {
            get
            {
                return m_DisplayFlat;
            }
            set
            {
                m_DisplayFlat = value;
                m_IsDisplayFlatDefault = false;
            }
        }

        public string RowIndex
        {
            get
            {
                return m_RowIndex;
            }
            set
            {
                m_RowIndex = value;
                m_IsRowIndexDefault = false;
            }
        }

        public string ColumnIndex
        {
            get
            {
                return m_ColumnIndex;
            }
            set
            {
                m_ColumnIndex = value;
                m_IsColumnIndexDefault = false;
            }
        }

        public ControlInfoValuesElement ControlInfoValues
        {
            get
            {
                return m_ControlInfoValues;
            }
            set
            {
                // The value must not be null, because its Parent is set right away.
                m_ControlInfoValues = value;
                m_ControlInfoValues.Parent = this;
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        private string m_InternalPath;
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Replaces all state with the contents of a "ControlInfo" element. A null element or any
        /// other type throws before anything is reset.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            #region Precondition
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // InternalPath is taken before the type check, so it is updated even when the check
            // below throws.
            InternalPath = element.InternalPath;
            if (element.Type != "ControlInfo")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ControlInfo"));
            }
            #endregion

            // Reset runs before any value is read, so loading into a reused element drops its old
            // ControlInfoValues and documentation items instead of appending to them.
            Initialize();


            this.m_ControlType = element.Attributes.GetPropertyValue<String>("controlType");
            this.m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
            this.m_AutoGrow = element.Attributes.GetPropertyValue<Boolean>("autoGrow");
            this.m_IsAutoGrowDefault = element.Attributes.IsPropertyDefault("autoGrow");
            this.m_Suggest = element.Attributes.GetPropertyValue<String>("suggest");
            this.m_IsSuggestDefault = element.Attributes.IsPropertyDefault("suggest");
            // The value comes from "itemValueReference", while its default flag is read from the
            // "itemValue" property. The attribute itself is resolved later by the ItemValue
            // getter.
            this.m_ItemValueReference = element.Attributes.GetPropertyValue<KBObjectReference>("itemValueReference");
            this.m_IsItemValueDefault = element.Attributes.IsPropertyDefault("itemValue");
            this.m_ItemDescriptionReference = element.Attributes.GetPropertyValue<KBObjectReference>("itemDescriptionReference");
            this.m_IsItemDescriptionDefault = element.Attributes.IsPropertyDefault("itemDescription");
            this.m_InstantiatedAttributes = element.Attributes.GetPropertyValue<String>("instantiatedAttributes");
            this.m_IsInstantiatedAttributesDefault = element.Attributes.IsPropertyDefault("instantiatedAttributes");
            this.m_Conditions = element.Attributes.GetPropertyValue<String>("conditions");
            this.m_IsConditionsDefault = element.Attributes.IsPropertyDefault("conditions");
            this.m_EmptyItem = element.Attributes.GetPropertyValue<Boolean>("emptyItem");
            this.m_IsEmptyItemDefault = element.Attributes.IsPropertyDefault("emptyItem");
            this.m_EmptyItemText = element.Attributes.GetPropertyValue<String>("emptyItemText");
            this.m_IsEmptyItemTextDefault = element.Attributes.IsPropertyDefault("emptyItemText");
            this.m_InputType = element.Attributes.GetPropertyValue<String>("inputType");
            this.m_IsInputTypeDefault = element.Attributes.IsPropertyDefault("inputType");
            this.m_FilterOperator = element.Attributes.GetPropertyValue<String>("filterOperator");
            this.m_IsFilterOperatorDefault = element.Attributes.IsPropertyDefault("filterOperator");
            this.m_CaseSensitive = element.Attributes.GetPropertyValue<Boolean>("caseSensitive");
            this.m_IsCaseSensitiveDefault = element.Attributes.IsPropertyDefault("caseSensitive");
            this.m_SuggestMaxItems = element.Attributes.GetPropertyValue<Int32>("suggestMaxItems");
            this.m_IsSuggestMaxItemsDefault = element.Attributes.IsPropertyDefault("suggestMaxItems");
            this.m_SortDescriptions = element.Attributes.GetPropertyValue<Boolean>("sortDescriptions");
            this.m_IsSortDescriptionsDefault = element.Attributes.IsPropertyDefault("sortDescriptions");
            this.m_RadioDirection = element.Attributes.GetPropertyValue<String>("radioDirection");
            this.m_IsRadioDirectionDefault = element.Attributes.IsPropertyDefault("radioDirection");
            this.m_ControlTitle = element.Attributes.GetPropertyValue<String>("controlTitle");
            this.m_IsControlTitleDefault = element.Attributes.IsPropertyDefault("controlTitle");
            this.m_CheckedValue = element.Attributes.GetPropertyValue<String>("checkedValue");
            this.m_IsCheckedValueDefault = element.Attributes.IsPropertyDefault("checkedValue");
            this.m_UncheckValue = element.Attributes.GetPropertyValue<String>("uncheckValue");
            this.m_IsUncheckValueDefault = element.Attributes.IsPropertyDefault("uncheckValue");
            this.m_Display = element.Attributes.GetPropertyValue<String>("display");
            this.m_IsDisplayDefault = element.Attributes.IsPropertyDefault("display");
            this.m_ContentType = element.Attributes.GetPropertyValue<String>("contentType");
            this.m_IsContentTypeDefault = element.Attributes.IsPropertyDefault("contentType");
            this.m_Target = element.Attributes.GetPropertyValue<String>("target");
            this.m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
            this.m_DatePicker = element.Attributes.GetPropertyValue<Boolean>("datePicker");
            this.m_IsDatePickerDefault = element.Attributes.IsPropertyDefault("datePicker");
            this.m_DisplayFlat = element.Attributes.GetPropertyValue<Boolean>("displayFlat");
            this.m_IsDisplayFlatDefault = element.Attributes.IsPropertyDefault("displayFlat");
            this.m_RowIndex = element.Attributes.GetPropertyValue<String>("rowIndex");
            this.m_IsRowIndexDefault = element.Attributes.IsPropertyDefault("rowIndex");
            this.m_ColumnIndex = element.Attributes.GetPropertyValue<String>("columnIndex");
            this.m_IsColumnIndexDefault = element.Attributes.IsPropertyDefault("columnIndex");

            // Children whose names are neither "controlInfoValues" nor "documentation" are
            // ignored. Every child of "documentation" is loaded as a content item, whatever its
            // name.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "controlInfoValues":
                        {
                            ControlInfoValuesElement newValues = new ControlInfoValuesElement();
                            newValues.LoadFrom(child);
                            // Assigning through the property sets the new values element's Parent
                            // to this element.
                            this.ControlInfoValues = newValues;
                            break;
                        }
                    case "documentation":
                        {
                            foreach (PatternInstanceElement doc in child.Children)
                            {
                                DocumentationContentElement newElement = new DocumentationContentElement();
                                newElement.LoadFrom(doc);
                                this.Documentation.Add(newElement);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes the explicitly set settings, the values child and the documentation items into a
        /// "ControlInfo" element. Any other type throws before the element is touched.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            #region Preconditions
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "ControlInfo")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ControlInfo"));
            }
            #endregion

            // The target element is reinitialized first, so attributes that stay default are
            // absent rather than left over from an earlier save.
            element.Initialize();
            //We are serializing.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "controlType", this.m_ControlType, this.m_IsControlTypeDefault);
            SaveAttribute(element, "autoGrow", this.m_AutoGrow, this.m_IsAutoGrowDefault);
            SaveAttribute(element, "suggest", this.m_Suggest, this.m_IsSuggestDefault);
            // The reference is saved rather than the attribute object. This matches LoadFrom,
            // which reads only the reference back.
            SaveAttribute(element, "itemValueReference", this.m_ItemValueReference, this.m_IsItemValueDefault);
            SaveAttribute(element, "itemDescriptionReference", this.m_ItemDescriptionReference, this.m_IsItemDescriptionDefault);
            SaveAttribute(element, "instantiatedAttributes", this.m_InstantiatedAttributes, this.m_IsInstantiatedAttributesDefault);
            SaveAttribute(element, "conditions", this.m_Conditions, this.m_IsConditionsDefault);
            SaveAttribute(element, "emptyItem", this.m_EmptyItem, this.m_IsEmptyItemDefault);
            SaveAttribute(element, "emptyItemText", this.m_EmptyItemText, this.m_IsEmptyItemTextDefault);
            SaveAttribute(element, "inputType", this.m_InputType, this.m_IsInputTypeDefault);
            SaveAttribute(element, "filterOperator", this.m_FilterOperator, this.m_IsFilterOperatorDefault);
            SaveAttribute(element, "caseSensitive", this.m_CaseSensitive, this.m_IsCaseSensitiveDefault);
            SaveAttribute(element, "suggestMaxItems", this.m_SuggestMaxItems, this.m_IsSuggestMaxItemsDefault);
            SaveAttribute(element, "sortDescriptions", this.m_SortDescriptions, this.m_IsSortDescriptionsDefault);
            SaveAttribute(element, "radioDirection", this.m_RadioDirection, this.m_IsRadioDirectionDefault);
            SaveAttribute(element, "controlTitle", this.m_ControlTitle, this.m_IsControlTitleDefault);
            SaveAttribute(element, "checkedValue", this.m_CheckedValue, this.m_IsCheckedValueDefault);
            SaveAttribute(element, "uncheckValue", this.m_UncheckValue, this.m_IsUncheckValueDefault);
            SaveAttribute(element, "display", this.m_Display, this.m_IsDisplayDefault);
            SaveAttribute(element, "contentType", this.m_ContentType, this.m_IsContentTypeDefault);
            SaveAttribute(element, "target", this.m_Target, this.m_IsTargetDefault);
            SaveAttribute(element, "datePicker", this.m_DatePicker, this.m_IsDatePickerDefault);
            SaveAttribute(element, "displayFlat", this.m_DisplayFlat, this.m_IsDisplayFlatDefault);
            SaveAttribute(element, "rowIndex", this.m_RowIndex, this.m_IsRowIndexDefault);
            SaveAttribute(element, "columnIndex", this.m_ColumnIndex, this.m_IsColumnIndexDefault);

            if (this.m_ControlInfoValues != null)
            {
                PatternInstanceElement newElement = element.Children.AddNewElement("controlInfoValues");
                this.m_ControlInfoValues.SaveTo(newElement);
            }
            if (m_Documentation != null)
            {
                // The "documentation" child is created only when there are items. The loop below
                // looks it up by name, which is safe because the loop runs only when Count is
                // above zero.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement item in this.Documentation)
                {
                    PatternInstanceElement newElement = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(newElement);
                }
            }

            // InternalPath is read after the element has been filled, so it reflects the saved
            // element.
            InternalPath = element.InternalPath;

            // The serializing marker set before the writes is cleared here, so it brackets exactly
            // the attribute and child writes above.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A value is written only when it was explicitly set and is not null. An attribute left
        /// out this way reads back as default on LoadFrom. For example, setting ControlType to null
        /// and saving gives no controlType attribute, and reloading restores the default flag.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion


        #region Copy Methods

        /// <summary>
        /// Every value is copied through its public setter, so the clone has every Is...Default
        /// flag set to false even where the source still held defaults. Its SaveTo therefore writes
        /// every non-null value. For example, cloning a fresh element and saving it writes
        /// controlType "Edit", suggest "No" and suggestMaxItems 5 as explicit attributes.
        /// Parent and InternalPath are not copied, so the clone has no parent.
        /// </summary>
        public ControlInfoElement Clone()
        {
            ControlInfoElement element = new ControlInfoElement();

            element.ControlType = this.ControlType;
            element.AutoGrow = this.AutoGrow;
            element.Suggest = this.Suggest;
            // Reading ItemValue may resolve the stored reference through Instance, which goes
            // through Parent. Cloning an element whose reference is not yet resolved needs the
            // source to have a parent.
            element.ItemValue = this.ItemValue;
            element.ItemDescription = this.ItemDescription;
            element.InstantiatedAttributes = this.InstantiatedAttributes;
            element.Conditions = this.Conditions;
            element.EmptyItem = this.EmptyItem;
            element.EmptyItemText = this.EmptyItemText;
            element.InputType = this.InputType;
            element.FilterOperator = this.FilterOperator;
            element.CaseSensitive = this.CaseSensitive;
            element.SuggestMaxItems = this.SuggestMaxItems;
            element.SortDescriptions = this.SortDescriptions;
            element.RadioDirection = this.RadioDirection;
            element.ControlTitle = this.ControlTitle;
            element.CheckedValue = this.CheckedValue;
            element.UncheckValue = this.UncheckValue;
            element.Display = this.Display;
            element.ContentType = this.ContentType;
            element.Target = this.Target;
            element.DatePicker = this.DatePicker;
            element.DisplayFlat = this.DisplayFlat;
            element.RowIndex = this.RowIndex;
            element.ColumnIndex = this.ColumnIndex;
            // The values element is deep-copied when present. Otherwise the clone keeps null from
            // its constructor.
            if (this.ControlInfoValues != null)
            {
                element.ControlInfoValues = this.ControlInfoValues.Clone();
            }
            // Each documentation item is cloned, so the two elements share no content items.
            foreach (DocumentationContentElement item in this.Documentation)
            {
                element.Documentation.Add(item.Clone());
            }

            return element;
        }

        /// <summary>
        /// The interface version returns the same typed clone.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion

        #region GetElement Method
        /// <summary>
        /// The path list is consumed in place. Each level removes its own segment before passing
        /// the rest down, so the caller's list is shorter afterwards. An empty path returns this
        /// element.
        /// </summary>
        internal object GetElement(List<String> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childTypeAndName;
            int childIndex;
            // The first segment is parsed into a name and an index and then removed, so the child
            // lookups below receive only the remaining segments.
            PXWorkWithInstance.ParseChildPath(path[0], out childTypeAndName, out childIndex);
            path.RemoveAt(0);

            switch (childTypeAndName)
            {
                // The parsed child index is not used here, because there is at most one values
                // child. Null is returned when no values element is present.
                case "controlInfoValues":
                    return ControlInfoValues == null ? null : ControlInfoValues.GetElement(path);
                case "documentation":
                    // The path "documentation" alone returns the whole collection. Adding a
                    // "content" segment selects one item by its index.
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }
                    string docChildTypeAndName;
                    int docChildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out docChildTypeAndName, out docChildIndex);
                    // Under "documentation" only "content" children exist. Any other name throws,
                    // and the message shows both segments joined by "/".
                    if (docChildTypeAndName != "content")
                    {
                        throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childTypeAndName + "/" + docChildTypeAndName, this.GetType()));
                    }
                    path.RemoveAt(0);
                    // An index that is negative or at or past Documentation.Count yields null
                    // instead of throwing. Any remaining path segments are resolved by the
                    // selected content item.
                    return Documentation == null || docChildIndex < 0 || docChildIndex >= Documentation.Count ? null : Documentation[docChildIndex].GetElement(path);
                default:
                    // Unknown child names throw instead of returning null, unlike the null
                    // returned for a missing values element or an out-of-range index.
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childTypeAndName, this.GetType()));
            }
        }
        #endregion

        #region String Representation Method
        /// <summary>
        /// Only the control type is shown, formatted with the current culture.
        /// </summary>
        public override String ToString()
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "Control: {0}", ControlType);
        }
        #endregion
    }
}
