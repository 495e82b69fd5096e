/*
 * Holds the text of a set of labels, button captions, paging words and error messages in a
 * settings tree, and moves that text to and from a pattern instance element of type "Labels". Each
 * label is a string paired with a flag that says whether it still carries its default. Initialize
 * fills both with built-in values and sets every flag true, and each public setter stores the
 * value and clears its flag. LoadFrom resets the object, then copies each value and flag from the
 * element's attributes. SaveTo clears the element and writes back only the labels whose flag is
 * false, and GetElement resolves a path that can only end here.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;
namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// A leaf node of the settings tree: it exposes a parent and a root through
    /// IPXWorkWithSettingsElement but owns no child elements, so path lookups stop at this object.
    /// </summary>
    public class SettingsLabelsElement : IPXWorkWithSettingsElement
    {
        // Element
        protected string m_ElementName;

        // Element Attributes
        private string m_GeneralTab;
        /// <summary>
        /// Each label field is followed by a default flag, the first pair being m_GeneralTab and
        /// this one. Keeping them together lets SaveTo tell a value that was explicitly set, even
        /// one equal to the built-in text, from one that was never touched.
        /// </summary>
        private bool m_IsGeneralTabDefault;
        private string m_WorkWithTitle;
        private bool m_IsWorkWithTitleDefault;
        private string m_OrderedBy;
        private bool m_IsOrderedByDefault;
        private string m_RecentText;
        private bool m_IsRecentTextDefault;
        private string m_AllInCombo;
        private bool m_IsAllInComboDefault;
        private string m_Prompt;
        private bool m_IsPromptDefault;
        private string m_PreviousTab;
        private bool m_IsPreviousTabDefault;
        private string m_NextTab;
        private bool m_IsNextTabDefault;
        private string m_ButtonConfirm;
        private bool m_IsButtonConfirmDefault;
        private string m_ButtonCheck;
        private bool m_IsButtonCheckDefault;
        private string m_ButtonCancel;
        private bool m_IsButtonCancelDefault;
        private string m_ButtonDelete;
        private bool m_IsButtonDeleteDefault;
        private string m_ButtonHelp;
        private bool m_IsButtonHelpDefault;
        private string m_RecordNotFound;
        private bool m_IsRecordNotFoundDefault;
        private string m_ButtonAddLines;
        private bool m_IsButtonAddLinesDefault;
        private string m_ViewDescription;
        private bool m_IsViewDescriptionDefault;
        private string m_PagingCurrentPage;
        private bool m_IsPagingCurrentPageDefault;
        private string m_PagingTotalPages;
        private bool m_IsPagingTotalPagesDefault;
        private string m_PagingPageRows;
        private bool m_IsPagingPageRowsDefault;
        private string m_PagingPageJump;
        private bool m_IsPagingPageJumpDefault;
        private string m_MultiRowNonSelectedError;
        private bool m_IsMultiRowNonSelectedErrorDefault;
        private string m_MultiRowNonUnselectedError;
        private bool m_IsMultiRowNonUnselectedErrorDefault;
        private string m_NoRowsSelectedError;
        private bool m_IsNoRowsSelectedErrorDefault;
        private string m_SelectComboAction;
        private bool m_IsSelectComboActionDefault;
        private string m_SelectOrderBy;
        private bool m_IsSelectOrderByDefault;

        // Root Object
        private PXWorkWithSettings m_Parent;

        // Hierarchy
        private string m_InternalPath;

        // Constructor
        public SettingsLabelsElement()
        {
            // After this call a new instance already has every built-in label and all default
            // flags true; Parent and InternalPath stay null until the owning code assigns them.
            Initialize();
        }

        // Initializer
        public void Initialize()
        {
            // Resets only the element name and the label pairs; Parent and InternalPath keep
            // whatever they held, which LoadFrom relies on because it stores InternalPath before
            // calling this.
            m_ElementName = "<Unknown>";

            // The first six labels start as empty strings; all flags start true, so SaveTo leaves
            // every one of these labels out of the element until a setter or a load clears its
            // flag.
            m_GeneralTab = "";
            m_IsGeneralTabDefault = true;
            m_WorkWithTitle = "";
            m_IsWorkWithTitleDefault = true;
            m_OrderedBy = "";
            m_IsOrderedByDefault = true;
            m_RecentText = "";
            m_IsRecentTextDefault = true;
            m_AllInCombo = "";
            m_IsAllInComboDefault = true;
            m_Prompt = "";
            m_IsPromptDefault = true;
            // From PreviousTab onward each label has non-empty built-in text, and that text exists
            // only here, because defaulted labels are never written into the element.
            m_PreviousTab = "Previous Tab";
            m_IsPreviousTabDefault = true;
            m_NextTab = "Next Tab";
            m_IsNextTabDefault = true;
            m_ButtonConfirm = "Confirm";
            m_IsButtonConfirmDefault = true;
            m_ButtonCheck = "Check";
            m_IsButtonCheckDefault = true;
            m_ButtonCancel = "Cancel";
            m_IsButtonCancelDefault = true;
            m_ButtonDelete = "Delete";
            m_IsButtonDeleteDefault = true;
            m_ButtonHelp = "Help";
            m_IsButtonHelpDefault = true;
            m_RecordNotFound = "Record not found";
            m_IsRecordNotFoundDefault = true;
            m_ButtonAddLines = "Agregar Lineas";
            m_IsButtonAddLinesDefault = true;
            // The angle-bracket text is stored exactly as written; nothing in this class replaces
            // any part of it.
            m_ViewDescription = "<Object> Info";
            m_IsViewDescriptionDefault = true;
            m_PagingCurrentPage = "Page";
            m_IsPagingCurrentPageDefault = true;
            m_PagingTotalPages = "of";
            m_IsPagingTotalPagesDefault = true;
            m_PagingPageRows = "Rows";
            m_IsPagingPageRowsDefault = true;
            m_PagingPageJump = "Page";
            m_IsPagingPageJumpDefault = true;
            m_MultiRowNonSelectedError = "There are no Selected Rows.";
            m_IsMultiRowNonSelectedErrorDefault = true;
            m_MultiRowNonUnselectedError = "There are no Unselected Rows.";
            m_IsMultiRowNonUnselectedErrorDefault = true;
            m_NoRowsSelectedError = "No Rows Selected.";
            m_IsNoRowsSelectedErrorDefault = true;
            m_SelectComboAction = "Select...";
            m_IsSelectComboActionDefault = true;
            m_SelectOrderBy = "Select...";
            m_IsSelectOrderByDefault = true;

        }

        // Root Object
        public PXWorkWithSettings Settings
        {
            // Reaches the root by asking the parent through the interface instead of keeping its
            // own reference, so it works only once Parent has been assigned; with a null Parent
            // the member access throws.
            get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
        }

        // Parent Object
        public PXWorkWithSettings Parent
        {
            get { return m_Parent; }
            // Only code in the same assembly can attach the parent, so the link is set by whatever
            // builds the settings tree.
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// The explicit interface form returns the same parent, typed as the interface, so generic
        /// tree code can walk upward without knowing the concrete class.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get { return Parent; }
        }

        // Element
        internal string ElementName
        {
            // Holds a placeholder after Initialize and the loaded element's name after LoadFrom;
            // Clone does not copy it, and SaveTo does not write it.
            get { return m_ElementName; }
        }

        // Element Attributes
        public string GeneralTab
        {
            get { return m_GeneralTab; }
            set
            {
                // Every setter in this group keeps the same rule: store the value and mark it
                // non-default, even when the new value equals the built-in one or is null. For
                // example, setting ButtonCancel to "Cancel" leaves the text unchanged but flips
                // its flag to false, so SaveTo then writes it.
                m_GeneralTab = value;
                m_IsGeneralTabDefault = false;
            }
        }

        public string WorkWithTitle
        {
            get { return m_WorkWithTitle; }
            set
            {
                m_WorkWithTitle = value;
                m_IsWorkWithTitleDefault = false;
            }
        }

        public string OrderedBy
        {
            get { return m_OrderedBy; }
            set
            {
                m_OrderedBy = value;
                m_IsOrderedByDefault = false;
            }
        }

        public string RecentText
        {
            get { return m_RecentText; }
            set
            {
                m_RecentText = value;
                m_IsRecentTextDefault = false;
            }
        }

        public string AllInCombo
        {
            get { return m_AllInCombo; }
            set
            {
                m_AllInCombo = value;
                m_IsAllInComboDefault = false;
            }
        }

        public string Prompt
        {
            get { return m_Prompt; }
            set
            {
                m_Prompt = value;
                m_IsPromptDefault = false;
            }
        }

        public string PreviousTab
        {
            get { return m_PreviousTab; }
            set
            {
                m_PreviousTab = value;
                m_IsPreviousTabDefault = false;
            }
        }

        public string NextTab
        {
            get { return m_NextTab; }
            set
            {
                m_NextTab = value;
                m_IsNextTabDefault = false;
            }
        }

        public string ButtonConfirm
        {
            get { return m_ButtonConfirm; }
            set
            {
                m_ButtonConfirm = value;
                m_IsButtonConfirmDefault = false;
            }
        }

        public string ButtonCheck
        {
            get { return m_ButtonCheck; }
            set
            {
                m_ButtonCheck = value;
                m_IsButtonCheckDefault = false;
            }
        }

        public string ButtonCancel
        {
            get { return m_ButtonCancel; }
            set
            {
                m_ButtonCancel = value;
                m_IsButtonCancelDefault = false;
            }
        }

        public string ButtonDelete
        {
            get { return m_ButtonDelete; }
            set
            {
                m_ButtonDelete = value;
                m_IsButtonDeleteDefault = false;
            }
        }

        public string ButtonHelp
        {
            get { return m_ButtonHelp; }
            set
            {
                m_ButtonHelp = value;
                m_IsButtonHelpDefault = false;
            }
        }

        public string RecordNotFound
        {
            get { return m_RecordNotFound; }
            set
            {
                m_RecordNotFound = value;
                m_IsRecordNotFoundDefault = false;
            }
        }

        public string ButtonAddLines
        {
            get { return m_ButtonAddLines; }
            set
            {
                m_ButtonAddLines = value;
                m_IsButtonAddLinesDefault = false;
            }
        }

        public string ViewDescription
        {
            get { return m_ViewDescription; }
            set
            {
                m_ViewDescription = value;
                m_IsViewDescriptionDefault = false;
            }
        }

        public string PagingCurrentPage
        {
            get { return m_PagingCurrentPage; }
            set
            {
                m_PagingCurrentPage = value;
                m_IsPagingCurrentPageDefault = false;
            }
        }

        public string PagingTotalPages
        {
            get { return m_PagingTotalPages; }
            set
            {
                m_PagingTotalPages = value;
                m_IsPagingTotalPagesDefault = false;
            }
        }

        public string PagingPageRows
        {
            get { return m_PagingPageRows; }
            set
            {
                m_PagingPageRows = value;
                m_IsPagingPageRowsDefault = false;
            }
        }

        public string PagingPageJump
        {
            get { return m_PagingPageJump; }
            set
            {
                m_PagingPageJump = value;
                m_IsPagingPageJumpDefault = false;
            }
        }

        public string MultiRowNonSelectedError
        {
            get { return m_MultiRowNonSelectedError; }
            set
            {
                m_MultiRowNonSelectedError = value;
                m_IsMultiRowNonSelectedErrorDefault = false;
            }
        }

        public string MultiRowNonUnselectedError
        {
            get { return m_MultiRowNonUnselectedError; }
            set
            {
                m_MultiRowNonUnselectedError = value;
                m_IsMultiRowNonUnselectedErrorDefault = false;
            }
        }

        public string NoRowsSelectedError
        {
            get { return m_NoRowsSelectedError; }
            set
            {
                m_NoRowsSelectedError = value;
                m_IsNoRowsSelectedErrorDefault = false;
            }
        }

        public string SelectComboAction
        {
            get { return m_SelectComboAction; }
            set
            {
                m_SelectComboAction = value;
                m_IsSelectComboActionDefault = false;
            }
        }

        public string SelectOrderBy
        {
            get { return m_SelectOrderBy; }
            set
            {
                m_SelectOrderBy = value;
                m_IsSelectOrderByDefault = false;
            }
        }

        // Hierarchy
        public string InternalPath
        {
            // The path of the element this object was last loaded from or saved to; both LoadFrom
            // and SaveTo copy it from their element.
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Fills this object from a pattern element. The element must be non-null and of type
        /// "Labels"; any other type raises PatternInstanceException with this class's full name in
        /// the message.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // A null element fails with ArgumentNullException before any field of this object
            // changes.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            InternalPath = element.InternalPath;

            if (element.Type != "Labels")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Labels"));
            }

            // Initialize attributes
            Initialize();

            // Initialize has just reset every pair and each pair is then overwritten, so no label
            // value survives from before the load. The name is assigned after that reset because
            // Initialize sets a placeholder.
            m_ElementName = element.Name;


            // Each label reads its value and its default flag under the same key, so a label the
            // element holds only as its default comes in with the flag true and will not be
            // written back by SaveTo.
            m_GeneralTab = element.Attributes.GetPropertyValue<string>("GeneralTab");
            m_IsGeneralTabDefault = element.Attributes.IsPropertyDefault("GeneralTab");
            m_WorkWithTitle = element.Attributes.GetPropertyValue<string>("WorkWithTitle");
            m_IsWorkWithTitleDefault = element.Attributes.IsPropertyDefault("WorkWithTitle");
            m_OrderedBy = element.Attributes.GetPropertyValue<string>("OrderedBy");
            m_IsOrderedByDefault = element.Attributes.IsPropertyDefault("OrderedBy");
            m_RecentText = element.Attributes.GetPropertyValue<string>("RecentText");
            m_IsRecentTextDefault = element.Attributes.IsPropertyDefault("RecentText");
            m_AllInCombo = element.Attributes.GetPropertyValue<string>("AllInCombo");
            m_IsAllInComboDefault = element.Attributes.IsPropertyDefault("AllInCombo");
            m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
            m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
            m_PreviousTab = element.Attributes.GetPropertyValue<string>("PreviousTab");
            m_IsPreviousTabDefault = element.Attributes.IsPropertyDefault("PreviousTab");
            m_NextTab = element.Attributes.GetPropertyValue<string>("NextTab");
            m_IsNextTabDefault = element.Attributes.IsPropertyDefault("NextTab");
            m_ButtonConfirm = element.Attributes.GetPropertyValue<string>("ButtonConfirm");
            m_IsButtonConfirmDefault = element.Attributes.IsPropertyDefault("ButtonConfirm");
            m_ButtonCheck = element.Attributes.GetPropertyValue<string>("ButtonCheck");
            m_IsButtonCheckDefault = element.Attributes.IsPropertyDefault("ButtonCheck");
            m_ButtonCancel = element.Attributes.GetPropertyValue<string>("ButtonCancel");
            m_IsButtonCancelDefault = element.Attributes.IsPropertyDefault("ButtonCancel");
            m_ButtonDelete = element.Attributes.GetPropertyValue<string>("ButtonDelete");
            m_IsButtonDeleteDefault = element.Attributes.IsPropertyDefault("ButtonDelete");
            m_ButtonHelp = element.Attributes.GetPropertyValue<string>("ButtonHelp");
            m_IsButtonHelpDefault = element.Attributes.IsPropertyDefault("ButtonHelp");
            m_RecordNotFound = element.Attributes.GetPropertyValue<string>("RecordNotFound");
            m_IsRecordNotFoundDefault = element.Attributes.IsPropertyDefault("RecordNotFound");
            m_ButtonAddLines = element.Attributes.GetPropertyValue<string>("ButtonAddLines");
            m_IsButtonAddLinesDefault = element.Attributes.IsPropertyDefault("ButtonAddLines");
            m_ViewDescription = element.Attributes.GetPropertyValue<string>("ViewDescription");
            m_IsViewDescriptionDefault = element.Attributes.IsPropertyDefault("ViewDescription");
            m_PagingCurrentPage = element.Attributes.GetPropertyValue<string>("PagingCurrentPage");
            m_IsPagingCurrentPageDefault = element.Attributes.IsPropertyDefault("PagingCurrentPage");
            m_PagingTotalPages = element.Attributes.GetPropertyValue<string>("PagingTotalPages");
            m_IsPagingTotalPagesDefault = element.Attributes.IsPropertyDefault("PagingTotalPages");
            m_PagingPageRows = element.Attributes.GetPropertyValue<string>("PagingPageRows");
            m_IsPagingPageRowsDefault = element.Attributes.IsPropertyDefault("PagingPageRows");
            m_PagingPageJump = element.Attributes.GetPropertyValue<string>("PagingPageJump");
            m_IsPagingPageJumpDefault = element.Attributes.IsPropertyDefault("PagingPageJump");
            m_MultiRowNonSelectedError = element.Attributes.GetPropertyValue<string>("MultiRowNonSelectedError");
            m_IsMultiRowNonSelectedErrorDefault = element.Attributes.IsPropertyDefault("MultiRowNonSelectedError");
            m_MultiRowNonUnselectedError = element.Attributes.GetPropertyValue<string>("MultiRowNonUnselectedError");
            m_IsMultiRowNonUnselectedErrorDefault = element.Attributes.IsPropertyDefault("MultiRowNonUnselectedError");
            m_NoRowsSelectedError = element.Attributes.GetPropertyValue<string>("NoRowsSelectedError");
            m_IsNoRowsSelectedErrorDefault = element.Attributes.IsPropertyDefault("NoRowsSelectedError");
            m_SelectComboAction = element.Attributes.GetPropertyValue<string>("SelectComboAction");
            m_IsSelectComboActionDefault = element.Attributes.IsPropertyDefault("SelectComboAction");
            m_SelectOrderBy = element.Attributes.GetPropertyValue<string>("SelectOrderBy");
            m_IsSelectOrderByDefault = element.Attributes.IsPropertyDefault("SelectOrderBy");
        }

        /// <summary>
        /// Writes this object into a pattern element of type "Labels". It uses the same null and
        /// type checks as LoadFrom, and both checks throw before the element is changed.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "Labels")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Labels"));
            }

            // Clear existing attributes, in case default values are being used.
            element.Initialize();

            // Start by silently setting silent property to true
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // These writes sit between the silent set and the silent reset of the serializing
            // flag, and each key string must match the one read in LoadFrom so that a saved label
            // loads back into the same field.
            SaveAttribute(element, "GeneralTab", m_GeneralTab, m_IsGeneralTabDefault);
            SaveAttribute(element, "WorkWithTitle", m_WorkWithTitle, m_IsWorkWithTitleDefault);
            SaveAttribute(element, "OrderedBy", m_OrderedBy, m_IsOrderedByDefault);
            SaveAttribute(element, "RecentText", m_RecentText, m_IsRecentTextDefault);
            SaveAttribute(element, "AllInCombo", m_AllInCombo, m_IsAllInComboDefault);
            SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
            SaveAttribute(element, "PreviousTab", m_PreviousTab, m_IsPreviousTabDefault);
            SaveAttribute(element, "NextTab", m_NextTab, m_IsNextTabDefault);
            SaveAttribute(element, "ButtonConfirm", m_ButtonConfirm, m_IsButtonConfirmDefault);
            SaveAttribute(element, "ButtonCheck", m_ButtonCheck, m_IsButtonCheckDefault);
            SaveAttribute(element, "ButtonCancel", m_ButtonCancel, m_IsButtonCancelDefault);
            SaveAttribute(element, "ButtonDelete", m_ButtonDelete, m_IsButtonDeleteDefault);
            SaveAttribute(element, "ButtonHelp", m_ButtonHelp, m_IsButtonHelpDefault);
            SaveAttribute(element, "RecordNotFound", m_RecordNotFound, m_IsRecordNotFoundDefault);
            SaveAttribute(element, "ButtonAddLines", m_ButtonAddLines, m_IsButtonAddLinesDefault);
            SaveAttribute(element, "ViewDescription", m_ViewDescription, m_IsViewDescriptionDefault);
            SaveAttribute(element, "PagingCurrentPage", m_PagingCurrentPage, m_IsPagingCurrentPageDefault);
            SaveAttribute(element, "PagingTotalPages", m_PagingTotalPages, m_IsPagingTotalPagesDefault);
            SaveAttribute(element, "PagingPageRows", m_PagingPageRows, m_IsPagingPageRowsDefault);
            SaveAttribute(element, "PagingPageJump", m_PagingPageJump, m_IsPagingPageJumpDefault);
            SaveAttribute(element, "MultiRowNonSelectedError", m_MultiRowNonSelectedError, m_IsMultiRowNonSelectedErrorDefault);
            SaveAttribute(element, "MultiRowNonUnselectedError", m_MultiRowNonUnselectedError, m_IsMultiRowNonUnselectedErrorDefault);
            SaveAttribute(element, "NoRowsSelectedError", m_NoRowsSelectedError, m_IsNoRowsSelectedErrorDefault);
            SaveAttribute(element, "SelectComboAction", m_SelectComboAction, m_IsSelectComboActionDefault);
            SaveAttribute(element, "SelectOrderBy", m_SelectOrderBy, m_IsSelectOrderByDefault);

            // The path comes from the target element, so after a save this object reports the
            // location it was written to.
            InternalPath = element.InternalPath;

            // Now can safely reset silent property
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Writes one attribute only when the label was changed from its default and is not null;
        /// otherwise the key stays as element.Initialize left it. For example, an untouched
        /// ButtonHelp (flag true) is skipped, "Get help" set through the property is written, and
        /// null set through the property is skipped even though its flag is false.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }
        /// <summary>
        /// Produces a new instance with the same label texts. The copies go through the public
        /// setters, so every flag on the clone becomes false even where the source still used
        /// defaults, and saving the clone writes each non-null label. Parent, InternalPath and the
        /// element name are not copied, which leaves the clone detached and carrying the
        /// placeholder name.
        /// </summary>
        public SettingsLabelsElement Clone()
        {
            SettingsLabelsElement clone = new SettingsLabelsElement();
            clone.GeneralTab = this.GeneralTab;
            clone.WorkWithTitle = this.WorkWithTitle;
            clone.OrderedBy = this.OrderedBy;
            clone.RecentText = this.RecentText;
            clone.AllInCombo = this.AllInCombo;
            clone.Prompt = this.Prompt;
            clone.PreviousTab = this.PreviousTab;
            clone.NextTab = this.NextTab;
            clone.ButtonConfirm = this.ButtonConfirm;
            clone.ButtonCheck = this.ButtonCheck;
            clone.ButtonCancel = this.ButtonCancel;
            clone.ButtonDelete = this.ButtonDelete;
            clone.ButtonHelp = this.ButtonHelp;
            clone.RecordNotFound = this.RecordNotFound;
            clone.ButtonAddLines = this.ButtonAddLines;
            clone.ViewDescription = this.ViewDescription;
            clone.PagingCurrentPage = this.PagingCurrentPage;
            clone.PagingTotalPages = this.PagingTotalPages;
            clone.PagingPageRows = this.PagingPageRows;
            clone.PagingPageJump = this.PagingPageJump;
            clone.MultiRowNonSelectedError = this.MultiRowNonSelectedError;
            clone.MultiRowNonUnselectedError = this.MultiRowNonUnselectedError;
            clone.NoRowsSelectedError = this.NoRowsSelectedError;
            clone.SelectComboAction = this.SelectComboAction;
            clone.SelectOrderBy = this.SelectOrderBy;
            return clone;
        }

        /// <summary>
        /// The explicit interface form lets tree code clone through IPXWorkWithSettingsElement,
        /// while callers that hold the concrete type get the typed result from the public Clone.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Resolves the rest of a path below this node. An empty list means the path ends here, and
        /// this object is returned. Because the element has no children, any remaining first
        /// segment is reported in a PatternInstanceException, and later segments are never
        /// examined.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        /// <summary>
        /// Returns the same literal as the element type checked in LoadFrom and SaveTo, whatever
        /// name the loaded element had.
        /// </summary>
        public override string ToString()
        {
            return "Labels";
        }
    }
}
