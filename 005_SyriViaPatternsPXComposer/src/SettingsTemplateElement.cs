/*
 * Keeps eleven template settings, seven strings (Folder, InsertModeAt, UpdateTransaction,
 * ViewDescription, AfterInsert, AfterUpdate, AfterDelete) and four booleans, each paired with a
 * flag telling whether it still holds its built-in default. Initialize installs the defaults with
 * every flag true, and each public setter turns its flag false. LoadFrom fills values and flags
 * from a PatternInstanceElement whose Type is "Template". SaveTo requires the same Type and writes
 * only settings whose flag is false and whose value is not null. Settings is reached through the
 * owning PXComposerSettings, which code in this assembly assigns through Parent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Artech.Architecture.Common;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXComposer
{
    public class SettingsTemplateElement: IPXComposerSettingsElement {          

        #region Constructors

        public SettingsTemplateElement() {
            Initialize();
        }

        #endregion

        #region IPXComposerSettingsElement Members

        /// <summary>
        /// Called by the constructor and again by LoadFrom before reading, so ElementName returns
        /// to "&lt;Unknown&gt;" and every flag to true. The string defaults for InsertModeAt,
        /// UpdateTransaction and the three After settings come from the value-list constants below.
        /// </summary>
        public void Initialize() {
            m_ElementName = "<Unknown>";
            //Folder
            m_Folder = "Generated";
            m_IsFolderDefault = true;
            //InsertModeAt
            m_InsertModeAt = InsertModeAtValue.Begin;
            m_IsInsertModeAtDefault = true;
            //AutoLinkAttributes
            m_AutoLinkAttributes = true;
            m_IsAutoLinkAttributesDefault = true;
            //UpdateTransaction
            m_UpdateTransaction = UpdateTransactionValue.CreateDefault;
            m_IsUpdateTransactionDefault = true;
            //SelectionIsMain
            m_SelectionIsMain = false;
            m_IsSelectionIsMainDefault = true;
            //ViewDescription
            m_ViewDescription = "<Object> Info";
            m_IsViewDescriptionDefault = true;
            //TabsForParallelTransactions
            m_TabsForParallelTransactions = false;
            m_IsTabsForParallelTransactionsDefault = true;
            //AfterInsert
            m_AfterInsert = AfterInsertValue.GoToView;
            m_IsAfterInsertDefault = true;
            //AfterUpdate
            m_AfterUpdate = AfterUpdateValue.GoToView;
            m_IsAfterUpdateDefault = true;
            //AfterDelete
            m_AfterDelete = AfterDeleteValue.GoToSelection;
            m_IsAfterDeleteDefault = true;
            //GenerateInstanceReference
            m_GenerateInstanceReference = true;
            m_IsGenerateInstanceReferenceDefault = true;
        }        

        /// <summary>
        /// Settings comes from the parent through the interface. If Parent has not been assigned,
        /// the cast yields null and the property access throws NullReferenceException.
        /// </summary>
        public PXComposerSettings Settings {
            get { return ((IPXComposerSettingsElement)Parent).Settings; }
        }

        /// <summary>
        /// Only this assembly can assign the parent, so a freshly constructed or cloned element has
        /// none until its owner sets it.
        /// </summary>
        public PXComposerSettings Parent {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXComposerSettingsElement IPXComposerSettingsElement.Parent {
            get { return Parent; }
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Protected, unlike the other fields. Within this class it is set only by Initialize and
        /// LoadFrom, and Clone does not carry it over.
        /// </summary>
        protected string m_ElementName;
        
        /// <summary>
        /// Each setting is a value field followed by its Is...Default flag, and the pair must stay
        /// in step. SaveTo consults only the flag and never compares the value with the default.
        /// </summary>
        private string m_Folder;
        private bool m_IsFolderDefault;
        private string m_InsertModeAt;
        private bool m_IsInsertModeAtDefault;
        /// <summary>
        /// The four bool settings can never be null, so for them the default flag alone decides
        /// whether SaveTo writes anything.
        /// </summary>
        private bool m_AutoLinkAttributes;
        private bool m_IsAutoLinkAttributesDefault;
        private string m_UpdateTransaction;
        private bool m_IsUpdateTransactionDefault;
        private bool m_SelectionIsMain;
        private bool m_IsSelectionIsMainDefault;
        private string m_ViewDescription;
        private bool m_IsViewDescriptionDefault;
        private bool m_TabsForParallelTransactions;
        private bool m_IsTabsForParallelTransactionsDefault;
        private string m_AfterInsert;
        private bool m_IsAfterInsertDefault;
        private string m_AfterUpdate;
        private bool m_IsAfterUpdateDefault;
        private string m_AfterDelete;
        private bool m_IsAfterDeleteDefault;
        private bool m_GenerateInstanceReference;
        private bool m_IsGenerateInstanceReferenceDefault;
        private PXComposerSettings m_Parent;
        
        #endregion
        #region Properties

        /// <summary>
        /// Gets the Element Name.
        /// </summary>
        /// <value>The name of the element.</value>
        internal string ElementName {
            get { return m_ElementName; }
        }

        public string Folder { 
            get { 
				return m_Folder; 
			}
			set {
				m_Folder = value;
				m_IsFolderDefault = false;
			}
        }

        public string InsertModeAt { 
            get { 
				return m_InsertModeAt; 
			}
			set {
				m_InsertModeAt = value;
				m_IsInsertModeAtDefault = false;
			}
        }

        /// <summary>
        /// Setting a value equal to its default still clears the flag. AutoLinkAttributes = true
        /// leaves the value true, but SaveTo now writes true where before it wrote nothing.
        /// </summary>
        public bool AutoLinkAttributes { 
            get { 
				return m_AutoLinkAttributes; 
			}
			set {
				m_AutoLinkAttributes = value;
				m_IsAutoLinkAttributesDefault = false;
			}
        }

        public string UpdateTransaction { 
            get { 
				return m_UpdateTransaction; 
			}
			set {
				m_UpdateTransaction = value;
				m_IsUpdateTransactionDefault = false;
			}
        }

        public bool SelectionIsMain { 
            get { 
				return m_SelectionIsMain; 
			}
			set {
				m_SelectionIsMain = value;
				m_IsSelectionIsMainDefault = false;
			}
        }

        /// <summary>
        /// The default "&lt;Object&gt; Info" is stored as literal text, and nothing in this class
        /// substitutes anything into it.
        /// </summary>
        public string ViewDescription { 
            get { 
				return m_ViewDescription; 
			}
			set {
				m_ViewDescription = value;
				m_IsViewDescriptionDefault = false;
			}
        }

        public bool TabsForParallelTransactions { 
            get { 
				return m_TabsForParallelTransactions; 
			}
			set {
				m_TabsForParallelTransactions = value;
				m_IsTabsForParallelTransactionsDefault = false;
			}
        }

        public string AfterInsert { 
            get { 
				return m_AfterInsert; 
			}
			set {
				m_AfterInsert = value;
				m_IsAfterInsertDefault = false;
			}
        }

        public string AfterUpdate { 
            get { 
				return m_AfterUpdate; 
			}
			set {
				m_AfterUpdate = value;
				m_IsAfterUpdateDefault = false;
			}
        }

        public string AfterDelete { 
            get { 
				return m_AfterDelete; 
			}
			set {
				m_AfterDelete = value;
				m_IsAfterDeleteDefault = false;
			}
        }

        public bool GenerateInstanceReference { 
            get { 
				return m_GenerateInstanceReference; 
			}
			set {
				m_GenerateInstanceReference = value;
				m_IsGenerateInstanceReferenceDefault = false;
			}
        }
        #endregion

        #region BusinessLogic

        /// <summary>
        /// Records the element path from the last LoadFrom or SaveTo; Clone leaves it null.
        /// </summary>
        private string m_InternalPath;

        public string InternalPath {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        internal void LoadFrom(PatternInstanceElement element) {
            if (element == null) 
                throw new ArgumentNullException("element");
            // Taken before the type test, so a call with a non-"Template" element still replaces
            // InternalPath before throwing PatternInstanceException.
            InternalPath = element.InternalPath;            
            if (element.Type != "Template")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    GetType().FullName, "Template"));

            // Resetting first also puts ElementName back to "<Unknown>" briefly, until the next
            // line overwrites it with the element's Name.
            Initialize();

            m_ElementName = element.Name;
            //Folder
            m_Folder = element.Attributes.GetPropertyValue<string>("Folder");
            m_IsFolderDefault = element.Attributes.IsPropertyDefault("Folder");
            //InsertModeAt
            m_InsertModeAt = element.Attributes.GetPropertyValue<string>("InsertModeAt");
            m_IsInsertModeAtDefault = element.Attributes.IsPropertyDefault("InsertModeAt");
            //AutoLinkAttributes
            m_AutoLinkAttributes = element.Attributes.GetPropertyValue<bool>("AutoLinkAttributes");
            m_IsAutoLinkAttributesDefault = element.Attributes.IsPropertyDefault("AutoLinkAttributes");
            //UpdateTransaction
            m_UpdateTransaction = element.Attributes.GetPropertyValue<string>("UpdateTransaction");
            m_IsUpdateTransactionDefault = element.Attributes.IsPropertyDefault("UpdateTransaction");
            //SelectionIsMain
            m_SelectionIsMain = element.Attributes.GetPropertyValue<bool>("SelectionIsMain");
            m_IsSelectionIsMainDefault = element.Attributes.IsPropertyDefault("SelectionIsMain");
            //ViewDescription
            m_ViewDescription = element.Attributes.GetPropertyValue<string>("ViewDescription");
            m_IsViewDescriptionDefault = element.Attributes.IsPropertyDefault("ViewDescription");
            //TabsForParallelTransactions
            m_TabsForParallelTransactions = element.Attributes.GetPropertyValue<bool>("TabsForParallelTransactions");
            m_IsTabsForParallelTransactionsDefault = element.Attributes.IsPropertyDefault("TabsForParallelTransactions");
            //AfterInsert
            m_AfterInsert = element.Attributes.GetPropertyValue<string>("AfterInsert");
            m_IsAfterInsertDefault = element.Attributes.IsPropertyDefault("AfterInsert");
            //AfterUpdate
            m_AfterUpdate = element.Attributes.GetPropertyValue<string>("AfterUpdate");
            m_IsAfterUpdateDefault = element.Attributes.IsPropertyDefault("AfterUpdate");
            //AfterDelete
            m_AfterDelete = element.Attributes.GetPropertyValue<string>("AfterDelete");
            m_IsAfterDeleteDefault = element.Attributes.IsPropertyDefault("AfterDelete");
            //GenerateInstanceReference
            m_GenerateInstanceReference = element.Attributes.GetPropertyValue<bool>("GenerateInstanceReference");
            m_IsGenerateInstanceReferenceDefault = element.Attributes.IsPropertyDefault("GenerateInstanceReference");            
        }

        /// <summary>
        /// The Type is checked before element.Initialize runs, so an element of the wrong type is
        /// not modified by this call.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element) {
            if (element == null) 
                throw new ArgumentNullException("element");
            if (element.Type != "Template")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                    GetType().FullName, "Template"));

            element.Initialize();
            // The serializing marker is set silently before the attribute writes and reset
            // silently after InternalPath is read back, bracketing all eleven SaveAttribute calls.
            element.Attributes.SilentSetPropertyValue(PatternInstanceElement.PatternInstanceElementIsSerializing, true);
            //Folder
            SaveAttribute(element, "Folder", m_Folder, m_IsFolderDefault);
            //InsertModeAt
            SaveAttribute(element, "InsertModeAt", m_InsertModeAt, m_IsInsertModeAtDefault);
            //AutoLinkAttributes
            SaveAttribute(element, "AutoLinkAttributes", m_AutoLinkAttributes, m_IsAutoLinkAttributesDefault);
            //UpdateTransaction
            SaveAttribute(element, "UpdateTransaction", m_UpdateTransaction, m_IsUpdateTransactionDefault);
            //SelectionIsMain
            SaveAttribute(element, "SelectionIsMain", m_SelectionIsMain, m_IsSelectionIsMainDefault);
            //ViewDescription
            SaveAttribute(element, "ViewDescription", m_ViewDescription, m_IsViewDescriptionDefault);
            //TabsForParallelTransactions
            SaveAttribute(element, "TabsForParallelTransactions", m_TabsForParallelTransactions, m_IsTabsForParallelTransactionsDefault);
            //AfterInsert
            SaveAttribute(element, "AfterInsert", m_AfterInsert, m_IsAfterInsertDefault);
            //AfterUpdate
            SaveAttribute(element, "AfterUpdate", m_AfterUpdate, m_IsAfterUpdateDefault);
            //AfterDelete
            SaveAttribute(element, "AfterDelete", m_AfterDelete, m_IsAfterDeleteDefault);
            //GenerateInstanceReference
            SaveAttribute(element, "GenerateInstanceReference", m_GenerateInstanceReference, m_IsGenerateInstanceReferenceDefault);
            // Read from the element after the writes, so it reflects the element as it stands once
            // saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty(PatternInstanceElement.PatternInstanceElementIsSerializing);
        }

        /// <summary>
        /// A value is skipped when its flag is true or when it is null. A string setting assigned
        /// null through its setter is therefore omitted even though its flag is false.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
            if(!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        /// <summary>
        /// Each initializer entry runs through a public setter, so the copy has all eleven flags
        /// false. A SaveTo of the copy writes every non-null value, including ones equal to the
        /// defaults. ElementName, InternalPath and Parent are not copied.
        /// </summary>
        public SettingsTemplateElement Clone() {
            return new SettingsTemplateElement { 
                Folder = this.Folder, 
                InsertModeAt = this.InsertModeAt, 
                AutoLinkAttributes = this.AutoLinkAttributes, 
                UpdateTransaction = this.UpdateTransaction, 
                SelectionIsMain = this.SelectionIsMain, 
                ViewDescription = this.ViewDescription, 
                TabsForParallelTransactions = this.TabsForParallelTransactions, 
                AfterInsert = this.AfterInsert, 
                AfterUpdate = this.AfterUpdate, 
                AfterDelete = this.AfterDelete, 
                GenerateInstanceReference = this.GenerateInstanceReference, 
            };
        }
        IPXComposerSettingsElement IPXComposerSettingsElement.Clone() {
            return Clone();
        }

        /// <summary>
        /// Template has no child elements. An empty list returns this object, and a path such as
        /// ["Tabs"] throws PatternInstanceException naming "Tabs" and this type.
        /// </summary>
        internal object GetElement(List<string> path) {
            if (path.Count == 0)
                return this;
            else {
                string name = path[0];                

                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
            }
        }
        /// <summary>
        /// Returns the same Type string that LoadFrom and SaveTo require of the element.
        /// </summary>
        public override string ToString() {
            return "Template";
        }
        #endregion
        #region Value lists

        /// <summary>
        /// Spellings for InsertModeAt. The setters accept any string, and nothing in this class
        /// validates against these lists.
        /// </summary>
        public static class InsertModeAtValue {
            public const string Begin = "begin";
            public const string End = "end";
        }

        /// <summary>
        /// Spellings for UpdateTransaction; CreateDefault is the value Initialize installs.
        /// </summary>
        public static class UpdateTransactionValue {
            public const string DoNotUpdate = "Do not update";
            public const string OnlyRulesAndEvents = "Only rules and events";
            public const string ApplyWWStyle = "Apply WW Style";
            public const string CreateDefault = "Create default";
        }

        /// <summary>
        /// AfterInsertValue and AfterUpdateValue hold the same three strings, and GoToView is the
        /// default for both.
        /// </summary>
        public static class AfterInsertValue {
            public const string ReturnToCaller = "Return to Caller";
            public const string GoToView = "Go to View";
            public const string GoToSelection = "Go to Selection";
        }

        public static class AfterUpdateValue {
            public const string ReturnToCaller = "Return to Caller";
            public const string GoToView = "Go to View";
            public const string GoToSelection = "Go to Selection";
        }

        /// <summary>
        /// AfterDelete offers only two values, without GoToView, and defaults to GoToSelection.
        /// </summary>
        public static class AfterDeleteValue {
            public const string ReturnToCaller = "Return to Caller";
            public const string GoToSelection = "Go to Selection";
        }

        #endregion        
    }
}
