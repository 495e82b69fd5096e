using System;
using System.Collections.Generic;
using System.Resources;
using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;
using System.Text.RegularExpressions;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Represents an instance of the PXTools WorkWith Pattern
    /// </summary>
    public class PXWorkWithInstance : IPXWorkWithInstanceElement
    {
        #region Constants
        /// <summary>
        /// Named constant with the values of the UpdateTransaction attribute.
        /// </summary>
        public static class UpdateTransactionValue
        {
            /// <summary>
            /// Update transaction property value: Do not update.
            /// </summary>
            public const string DoNotUpdate = "Do not update";
            /// <summary>
            /// Update transaction property value: Only rules and events
            /// </summary>
            public const string OnlyRulesAndEvents = "Only rules and events";
            /// <summary>
            /// Update transaction property value: Apply WW Style
            /// </summary>
            public const string ApplyWWStyle = "Apply WW Style";
            /// <summary>
            /// Update transaction property value: Create default
            /// </summary>
            public const string CreateDefault = "Create default";
            /// <summary>
            /// Update transaction property value: Apply Default Style
            /// </summary>
            public const string ApplyDefaultStyle = "Apply Default Style";
        }

        /// <summary>
        /// Named constant with the values of the UpdateTransactionHelp attribute.
        /// </summary>
        public static class UpdateTransactionHelpValue
        {
            /// <summary>
            /// Update transaction help property value: Do not update.
            /// </summary>
            public const string DoNotUpdate = "Do not update";
            /// <summary>
            /// Update transaction help property value: Only if redefined
            /// </summary>
            public const string OnlyIfRedefined = "Only if redefined";
            /// <summary>
            /// Update transaction help property value: Create allways
            /// </summary>
            public const string CreateAllways = "Create allways";
        }

        /// <summary>
        /// Named constant with the valid values of the afterInsert attribute.
        /// </summary>
        public static class AfterInsertValue
        {
            /// <summary>
            /// Default value, depends on the template attribute defaultAfterInsert.
            /// </summary>
            public const string Default = "<default>";
            /// <summary>
            /// After insert property value: Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// After insert property value: Go to View
            /// </summary>
            public const string GoToView = "Go to View";
            /// <summary>
            /// After insert property value: Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }

        /// <summary>
        /// Named constant with the valid values of the afterUpdate attribute.
        /// </summary>
        public static class AfterUpdateValue
        {
            /// <summary>
            /// Default value, depends on the template attribute defaultAfterUpdate.
            /// </summary>
            public const string Default = "<default>";
            /// <summary>
            /// After update property value: Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// After update property value: Go to View
            /// </summary>
            public const string GoToView = "Go to View";
            /// <summary>
            /// After update property value: Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }

        /// <summary>
        /// Named constant with the valid values of the afterDelete attribute.
        /// </summary>
        public static class AfterDeleteValue
        {
            /// <summary>
            /// Default value, depends on the template attribute defaultAfterDelete.
            /// </summary>
            public const string Default = "<default>";
            /// <summary>
            /// After delete property value: Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// After delete property value: Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }

        /// <summary>
        /// Named constant with the security context attribute values.
        /// </summary>
        public static class SecurityContextValue
        {
            /// <summary>
            /// Security context property value: Enabled
            /// </summary>
            public const string Enabled = "Enabled";
            /// <summary>
            /// Security context property value: Disabled
            /// </summary>
            public const string Disabled = "Disabled";
        }

        /// <summary>
        /// Named constant with the valid values of the modesTarget attribute.
        /// </summary>
        public static class ModesTargetValue
        {
            /// <summary>
            /// Default value, depends on the template attribute defaultModesTarget.
            /// </summary>
            public const string Default = "<default>";
            /// <summary>
            /// Mode target property value: Top
            /// </summary>
            public const string Top = "Top";
            /// <summary>
            /// Mode target property value: Parent
            /// </summary>
            public const string Parent = "Parent";
            /// <summary>
            /// Mode target property value: Self
            /// </summary>
            public const string Self = "Self";
            /// <summary>
            /// Mode target property value: New
            /// </summary>
            public const string New = "New";
            /// <summary>
            /// Mode target property value: Modal
            /// </summary>
            public const string Modal = "Modal";
        }

        #endregion

        /// <summary>
        /// Regex to use when loading data from the XML instance
        /// </summary>
        private static Regex ms_Regex = new Regex("(?<name>\\w*)(\\[(?<index>[0-9]+)\\])?");

        private const string k_CacheProperty = "PXWorkWithInstance-Object";

        #region Properties
        private readonly KBModel m_Model;

        //esta es la parte no editable desde la referencia del objeto
        private int m_Id;
        private string m_Name;

        //esta es la parte editable por referencia del objeto
        /// <summary>
        /// Holds the name of the element loaded from / to be saved to.
        /// </summary>
        protected string m_ElementName;
        private string m_UpdateTransaction;
        private bool m_IsUpdateTransactionDefault;
        private string m_UpdateTransactionHelp;
        private bool m_IsUpdateTransactionHelpDefault;
        private bool m_TransactionsAsBusinessComponent;
        private bool m_IsTransactionsAsBusinessComponentDefault;
        private string m_AfterInsert;
        private bool m_IsAfterInsertDefault;
        private string m_AfterUpdate;
        private bool m_IsAfterUpdateDefault;
        private string m_AfterDelete;
        private bool m_IsAfterDeleteDefault;
        private string m_SecurityContext;
        private bool m_IsSecurityContextDefault;
        private string m_TemplatesGroup;
        private bool m_IsTemplatesGroupDefault;
        private string m_ModesTarget;
        private bool m_IsModesTargetDefault;
        private string m_SmartDeviceName;
        private bool m_IsSmartDeviceNameDefault;
        private string m_SmartDeviceDescription;
        private bool m_IsSmartDeviceDescriptionDefault;
        private bool m_IsMain;
        private bool m_IsIsMainDefault;

        private TransactionElement m_Transaction;
        private ControllerElement m_Controller;
        private BaseCollection<LevelElement> m_Levels;
        private GXCategoriesElement m_Categories;
        private DocumentationElement m_Documentation;

        private KBObject m_ParentObject;

        private string m_InternalPath;

        private PatternInstance m_PatternInstace;
        private bool m_Prepared;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PatternElement class to be used for
        /// generation of new PXWorkWith instances.
        /// </summary>
        /// <param name="model">KBModel in which this instance will be created.</param>
        public PXWorkWithInstance(KBModel model)
        {
            m_Model = model;
            // The model must be assigned before Initialize, because the PatternInstance
            // constructor relies on Model.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the PatternElement class to be loaded from a KB instance.
        /// </summary>
        /// <param name="instance">PatternInstance object.</param>
        public PXWorkWithInstance(PatternInstance instance) : this(instance.Model)
        {
            LoadFrom(instance);
        }
        #endregion       
        #region Initialize
        /// <summary>
        /// Initializes the object.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            // These are the same values as the UpdateTransactionValue.CreateDefault and
            // UpdateTransactionHelpValue.OnlyIfRedefined constants above.
            m_UpdateTransaction = "Create default";
            m_IsUpdateTransactionDefault = true;
            m_UpdateTransactionHelp = "Only if redefined";
            m_IsUpdateTransactionHelpDefault = true;
            m_TransactionsAsBusinessComponent = false;
            m_IsTransactionsAsBusinessComponentDefault = true;
            m_AfterInsert = "<default>";
            m_IsAfterInsertDefault = true;
            m_AfterUpdate = "<default>";
            m_IsAfterUpdateDefault = true;
            m_AfterDelete = "<default>";
            m_IsAfterDeleteDefault = true;
            m_SecurityContext = "Enabled";
            m_IsSecurityContextDefault = true;
            m_TemplatesGroup = "<default>";
            m_IsTemplatesGroupDefault = true;
            m_ModesTarget = "<default>";
            m_IsModesTargetDefault = true;
            m_SmartDeviceName = "";
            m_IsSmartDeviceNameDefault = true;
            m_SmartDeviceDescription = "";
            m_IsSmartDeviceDescriptionDefault = true;
            m_IsMain = true;
            m_IsIsMainDefault = true;

            m_Transaction = null;
            m_Controller = null;
            m_Levels = new BaseCollection<LevelElement>();
            // Every level added to this collection through Add gets this instance as its Parent,
            // whether it was added by AddLevel, by loading or by cloning.
            m_Levels.ItemAdded += Levels_ItemAdded;
            m_Categories = null;
            m_Documentation = new DocumentationElement();
            // Documentation always exists and is never null after Initialize. Its Parent and
            // element name are set here, once.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        #endregion       
        #region Properties Not Editable From The TW
        #region Model
        /// <summary>
        /// Gets the model.
        /// </summary>
        public KBModel Model
        {
            get
            {
                return m_Model;
            }
        }
        #endregion
        #region Id
        /// <summary>
        /// Gets the id.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id;
            }
        }
        #endregion
        #region Name
        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            internal set
            {
                m_Name = value;
            }
        }
        #endregion
        #region ParentObject
        /// <summary>
        /// Gets the KBObject for which this PatternInstance is parent.
        /// </summary>
        public Transaction ParentObject
        {
            get
            {
                return (Transaction)m_ParentObject;
            }
            private set
            {
                m_ParentObject = value;
            }
        }

        PXWorkWithInstance IPXWorkWithInstanceElement.Instance
        {
            get { return this; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return null; }
        }

        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        #endregion
        #endregion
        #region Properties Editable From The TW     
        #region Attributes
        #region UpdateTransaction
        /// <summary>
        /// Gets or sets the value of the UpdateTransaction attribute.
        /// </summary>
        public string UpdateTransaction
        {
            get
            {
                return m_UpdateTransaction;
            }
            set
            {
                m_UpdateTransaction = value;
                // Every setter clears the matching default flag, even when the value stays the
                // same, so any assignment makes SaveTo write that attribute.
                m_IsUpdateTransactionDefault = false;
            }
        }
        #endregion
        #region UpdateTransactionHelp
        /// <summary>
        /// Gets or sets the value of the UpdateTransactionHelp attribute.
        /// </summary>
        public string UpdateTransactionHelp
        {
            get
            {
                return m_UpdateTransactionHelp;
            }
            set
            {
                m_UpdateTransactionHelp = value;
                m_IsUpdateTransactionHelpDefault = false;
            }
        }
        #endregion
        #region TransactionsAsBusinessComponent
        /// <summary>
        /// Gets or sets the value of the transactionsAsBusinessComponent attribute.
        /// </summary>
        public bool TransactionsAsBusinessComponent
        {
            get
            {
                return m_TransactionsAsBusinessComponent;
            }
            set
            {
                m_TransactionsAsBusinessComponent = value;
                m_IsTransactionsAsBusinessComponentDefault = false;
            }
        }
        #endregion
        #region AfterInsert
        /// <summary>
        /// Gets or sets the value of the afterInsert attribute.
        /// </summary>
        public string AfterInsert
        {
            get
            {
                return m_AfterInsert;
            }
            set
            {
                m_AfterInsert = value;
                m_IsAfterInsertDefault = false;
            }
        }
        #endregion
        #region AfterUpdate
        /// <summary>
        /// Gets or sets the value of the afterUpdate attribute.
        /// </summary>
        public string AfterUpdate
        {
            get
            {
                return m_AfterUpdate;
            }
            set
            {
                m_AfterUpdate = value;
                m_IsAfterUpdateDefault = false;
            }
        }
        #endregion
        #region AfterDelete
        /// <summary>
        /// Gets or sets the value of the afterDelete attribute.
        /// </summary>
        public string AfterDelete
        {
            get
            {
                return m_AfterDelete;
            }
            set
            {
                m_AfterDelete = value;
                m_IsAfterDeleteDefault = false;
            }
        }
        #endregion
        #region SecurityContext
        /// <summary>
        /// Gets or sets the value of the securityContext attribute.
        /// </summary>
        public string SecurityContext
        {
            get
            {
                return m_SecurityContext;
            }
            set
            {
                m_SecurityContext = value;
                m_IsSecurityContextDefault = false;
            }
        }
        #endregion
        #region TemplatesGroup
        /// <summary>
        /// Gets or sets the value of the templatesGroup attribute.
        /// </summary>
        public string TemplatesGroup
        {
            get
            {
                return m_TemplatesGroup;
            }
            set
            {
                m_TemplatesGroup = value;
                m_IsTemplatesGroupDefault = false;
            }
        }
        #endregion
        #region ModesTarget
        /// <summary>
        /// Gets or sets the value of the modesTarget attribute.
        /// </summary>
        public string ModesTarget
        {
            get
            {
                return m_ModesTarget;
            }
            set
            {
                m_ModesTarget = value;
                m_IsModesTargetDefault = false;
            }
        }
        #endregion
        #region SmartDeviceName
        /// <summary>
        /// Gets or sets the value of the smartDeviceName attribute.
        /// </summary>
        public string SmartDeviceName
        {
            get
            {
                return m_SmartDeviceName;
            }
            set
            {
                m_SmartDeviceName = value;
                m_IsSmartDeviceNameDefault = false;
            }
        }
        #endregion
        #region SmartDeviceDescription
        /// <summary>
        /// Gets or sets the value of the smartDeviceDescription attribute.
        /// </summary>
        public string SmartDeviceDescription
        {
            get
            {
                return m_SmartDeviceDescription;
            }
            set
            {
                m_SmartDeviceDescription = value;
                m_IsSmartDeviceDescriptionDefault = false;
            }
        }
        #endregion
        #region IsMain
        /// <summary>
        /// Gets or sets the value of the IsMain attribute.
        /// </summary>
        public bool IsMain
        {
            get
            {
                return m_IsMain;
            }
            set
            {
                m_IsMain = value;
                m_IsIsMainDefault = false;
            }
        }
        #endregion
        #endregion
        #region Elements
        #region Transaction
        /// <summary>
        /// Gets or sets the Transaction object that defines the Transaction of this Work With.
        /// </summary>
        public TransactionElement Transaction
        {
            get
            {
                return m_Transaction;
            }
            set
            {
                m_Transaction = value;
                // A null value throws here, because Parent is set on the new value.
                m_Transaction.Parent = this;
            }
        }
        #endregion
        #region Controller
        /// <summary>
        /// Gets or sets the Controller object that defines the controller of this Work With.
        /// </summary>
        public ControllerElement Controller
        {
            get
            {
                return m_Controller;
            }
            set
            {
                m_Controller = value;
                m_Controller.Parent = this;
            }
        }
        #endregion
        #region Levels
        /// <summary>
        /// Gets the IBaseCollection object that defines a set of Levels to be generated by this Work With Pattern Instance.
        /// </summary>
        public IBaseCollection<LevelElement> Levels
        {
            get
            {
                return m_Levels;
            }
        }
        #endregion
        #region Categories
        /// <summary>
        /// Gets or sets the GXCategories object for automatic generation of categories options in the smart device.
        /// </summary>
        public GXCategoriesElement Categories
        {
            get
            {
                return m_Categories;
            }
            set
            {
                m_Categories = value;
                m_Categories.Parent = this;
            }
        }
        #endregion
        #region Documentation
        /// <summary>
        /// Gets an IBaseCollection object that defines a set of fragments of documentation that the user can add to his WW.
        /// </summary>
        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }
        #endregion
        #endregion
        #endregion
        #region Methods
        #region AddLevel
        /// <summary>
        /// Adds a LevelElement to the collection of Levels and returns it.
        /// </summary>
        /// <returns></returns>
        public LevelElement AddLevel()
        {
            LevelElement item = new LevelElement();
            m_Levels.Add(item);
            return item;
        }

        private void Levels_ItemAdded(object sender, CollectionItemEventArgs<LevelElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion
        #region AddDocumentationContent
        /// <summary>
        /// Adds a DocumentationElement to the collection of DocumentationContents and returns it.
        /// </summary>
        /// <returns></returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement item = new DocumentationContentElement();
            m_Documentation.Add(item);
            return item;
        }
        #endregion
        #region LoadFrom
        private void LoadFrom(PatternInstance instance)
        {
            Initialize();
            m_Id = instance.Id;
            m_Name = instance.Name;
            LoadFrom(instance.PatternPart.RootElement);
            // The cast throws if the pattern instance's KBObject is not a Transaction.
            ParentObject = (Transaction)instance.KBObject;
        }
        #endregion
        #region SaveTo
        /// <summary>
        /// Serializes this instance to a PatternInstance object.
        /// </summary>
        /// <param name="instance">PatternInstance object to be updated with the serialized data.</param>
        public void SaveTo(PatternInstance instance)
        {
            SaveTo(instance.PatternPart.RootElement);
        }
        #endregion
        #region InternalPath
        /// <summary>
        /// Gets or sets the InternalPath of the PatternInstanceElement from which this element was loaded from.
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
        #region LoadFrom¨2
        internal void LoadFrom(PatternInstanceElement element)
        {
            // InternalPath is read from element before the null guard, so a null element fails
            // here and not with ArgumentNullException.
            InternalPath = element.InternalPath;

            //Guardia
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Instance")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Instance"));

            // Initialize resets every field and creates new Levels and Documentation collections,
            // so loading twice does not pile up children. The attribute reads below then override
            // each default.
            Initialize();

            m_ElementName = element.Name;

            m_UpdateTransaction = element.Attributes.GetPropertyValue<string>("updateTransaction");
            m_IsUpdateTransactionDefault = element.Attributes.IsPropertyDefault("updateTransaction");
            m_UpdateTransactionHelp = element.Attributes.GetPropertyValue<string>("updateTransactionHelp");
            m_IsUpdateTransactionHelpDefault = element.Attributes.IsPropertyDefault("updateTransactionHelp");
            m_TransactionsAsBusinessComponent = element.Attributes.GetPropertyValue<bool>("transactionsAsBusinessComponent");
            m_IsTransactionsAsBusinessComponentDefault = element.Attributes.IsPropertyDefault("transactionsAsBusinessComponent");
            m_AfterInsert = element.Attributes.GetPropertyValue<string>("afterInsert");
            m_IsAfterInsertDefault = element.Attributes.IsPropertyDefault("afterInsert");
            m_AfterUpdate = element.Attributes.GetPropertyValue<string>("afterUpdate");
            m_IsAfterUpdateDefault = element.Attributes.IsPropertyDefault("afterUpdate");
            m_AfterDelete = element.Attributes.GetPropertyValue<string>("afterDelete");
            m_IsAfterDeleteDefault = element.Attributes.IsPropertyDefault("afterDelete");
            m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext");
            m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");
            m_TemplatesGroup = element.Attributes.GetPropertyValue<string>("templatesGroup");
            m_IsTemplatesGroupDefault = element.Attributes.IsPropertyDefault("templatesGroup");
            m_ModesTarget = element.Attributes.GetPropertyValue<string>("modesTarget");
            m_IsModesTargetDefault = element.Attributes.IsPropertyDefault("modesTarget");
            m_SmartDeviceName = element.Attributes.GetPropertyValue<string>("smartDeviceName");
            m_IsSmartDeviceNameDefault = element.Attributes.IsPropertyDefault("smartDeviceName");
            m_SmartDeviceDescription = element.Attributes.GetPropertyValue<string>("smartDeviceDescription");
            m_IsSmartDeviceDescriptionDefault = element.Attributes.IsPropertyDefault("smartDeviceDescription");
            m_IsMain = element.Attributes.GetPropertyValue<bool>("isMain");
            m_IsIsMainDefault = element.Attributes.IsPropertyDefault("isMain");

            // Unknown child names are ignored. A repeated "transaction", "controller" or
            // "categories" child replaces the earlier one, so the last one wins. Repeated "level"
            // children are all kept, in document order, which is the order the 1-based indexes in
            // GetElement paths refer to.
            foreach (PatternInstanceElement e in element.Children)
            {
                switch (e.Name)
                {
                    case "transaction":
                        {
                            TransactionElement newElement = new TransactionElement();
                            newElement.LoadFrom(e);
                            // The Transaction, Controller and Categories setters dereference the
                            // new value to set Parent, so assigning null to any of them throws.
                            Transaction = newElement;
                            break;
                        }
                    case "controller":
                        {
                            ControllerElement newElement = new ControllerElement();
                            newElement.LoadFrom(e);
                            Controller = newElement;
                            break;
                        }
                    case "level":
                        {
                            LevelElement newElement = new LevelElement();
                            newElement.LoadFrom(e);
                            // Adding through Levels raises ItemAdded, and Levels_ItemAdded sets
                            // the level's Parent to this instance.
                            Levels.Add(newElement);
                            break;
                        }
                    case "categories":
                        {
                            GXCategoriesElement newElement = new GXCategoriesElement();
                            newElement.LoadFrom(e);
                            Categories = newElement;
                            break;
                        }
                    case "documentation":
                        {
                            foreach (PatternInstanceElement c in e.Children)
                            {
                                DocumentationContentElement newElement = new DocumentationContentElement();
                                newElement.LoadFrom(c);
                                Documentation.Add(newElement);
                            }
                            break;
                        }
                }
            }
        }
        #endregion
        #region SaveTo¨2
        internal void SaveTo(PatternInstanceElement element)
        {
            //Guardia
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Instance")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Instance"));

            // The element is cleared before writing, so SaveTo fully rewrites the tree and does
            // not merge with it. Children end up in a fixed order: transaction, controller,
            // levels, categories, documentation.
            element.Initialize();

            // This flag is set for the duration of serialization and reset at the end. If an
            // exception is thrown between these two points, the reset is skipped and the flag
            // stays set.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // An attribute is written only when it was explicitly set. Values that are still
            // default stay absent in the tree, so on reload IsPropertyDefault reports them as
            // default again.
            SaveAttribute(element, "updateTransaction", m_UpdateTransaction, m_IsUpdateTransactionDefault);
            SaveAttribute(element, "updateTransactionHelp", m_UpdateTransactionHelp, m_IsUpdateTransactionHelpDefault);
            SaveAttribute(element, "transactionsAsBusinessComponent", m_TransactionsAsBusinessComponent, m_IsTransactionsAsBusinessComponentDefault);
            SaveAttribute(element, "afterInsert", m_AfterInsert, m_IsAfterInsertDefault);
            SaveAttribute(element, "afterUpdate", m_AfterUpdate, m_IsAfterUpdateDefault);
            SaveAttribute(element, "afterDelete", m_AfterDelete, m_IsAfterDeleteDefault);
            SaveAttribute(element, "securityContext", m_SecurityContext, m_IsSecurityContextDefault);
            SaveAttribute(element, "templatesGroup", m_TemplatesGroup, m_IsTemplatesGroupDefault);
            SaveAttribute(element, "modesTarget", m_ModesTarget, m_IsModesTargetDefault);
            SaveAttribute(element, "smartDeviceName", m_SmartDeviceName, m_IsSmartDeviceNameDefault);
            SaveAttribute(element, "smartDeviceDescription", m_SmartDeviceDescription, m_IsSmartDeviceDescriptionDefault);
            SaveAttribute(element, "isMain", m_IsMain, m_IsIsMainDefault);

            if (m_Transaction != null)
            {
                PatternInstanceElement newElement = element.Children.AddNewElement("transaction");
                m_Transaction.SaveTo(newElement);
            }

            if (m_Controller != null)
            {
                PatternInstanceElement newElement = element.Children.AddNewElement("controller");
                m_Controller.SaveTo(newElement);
            }

            if (m_Levels != null)
            {
                foreach (LevelElement c in Levels)
                {
                    PatternInstanceElement newElement = element.Children.AddNewElement("level");
                    c.SaveTo(newElement);
                }
            }

            if (m_Categories != null)
            {
                PatternInstanceElement newElement = element.Children.AddNewElement("categories");
                m_Categories.SaveTo(newElement);
            }

            if (m_Documentation != null)
            {
                // The "documentation" node is created only when there is content. The loop below
                // looks it up by name, and with zero items that lookup never runs.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement c in Documentation)
                {
                    PatternInstanceElement newElement = element.Children["documentation"].Children.AddNewElement("content");
                    c.SaveTo(newElement);
                }
            }

            // InternalPath is updated after saving, so a path to a newly saved element points to
            // where it now lives.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        #endregion
        #region SaveAttribute
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Explicit null values are skipped as well, so a property set to null is saved as if
            // it were default.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        #endregion
        #region Clone
        /// <summary>
        /// Returns a new instance of PXWorkWithInstance that is a clone 
        /// of this instance.
        /// </summary>
        /// <returns></returns>
        public PXWorkWithInstance Clone()
        {
            // Every attribute is copied through its setter, which clears the matching default
            // flag. A property that was default in the source is marked explicit in the clone, so
            // SaveTo on the clone writes all attributes out. The Id, Name, ParentObject,
            // PatternInstace and InternalPath values are not copied.
            PXWorkWithInstance newInstance = new PXWorkWithInstance(this.Model);

            newInstance.UpdateTransaction = this.UpdateTransaction;
            newInstance.UpdateTransactionHelp = this.UpdateTransactionHelp;
            newInstance.TransactionsAsBusinessComponent = this.TransactionsAsBusinessComponent;
            newInstance.AfterInsert = this.AfterInsert;
            newInstance.AfterUpdate = this.AfterUpdate;
            newInstance.AfterDelete = this.AfterDelete;
            newInstance.SecurityContext = this.SecurityContext;
            newInstance.TemplatesGroup = this.TemplatesGroup;
            newInstance.ModesTarget = this.ModesTarget;
            newInstance.SmartDeviceName = this.SmartDeviceName;
            newInstance.SmartDeviceDescription = this.SmartDeviceDescription;
            newInstance.IsMain = this.IsMain;

            if (this.Transaction != null)
                newInstance.Transaction = this.Transaction.Clone();

            if (this.Controller != null)
                newInstance.Controller = this.Controller.Clone();

            foreach (LevelElement c in this.Levels)
            {
                newInstance.Levels.Add(c.Clone());
            }

            if (this.Categories != null)
                newInstance.Categories = this.Categories.Clone();

            foreach (DocumentationContentElement c in this.Documentation)
            { 
                newInstance.Documentation.Add(c.Clone());
            }

            return newInstance;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }
        #endregion
        #region GetElement
        /// <summary>
        /// Returns the XML element associated with this instance that corresponds to the specified element.
        /// </summary>
        /// <param name="element">PatternInstanceElement to search in this instance.</param>
        /// <returns>PatternInstanceElement corresponding to the specified element, if it can be found in this instance.</returns>
        public TElement GetElement<TElement>(PatternInstanceElement element)
            where TElement : class
        {
            //Guardia
            if (element == null)
                throw new ArgumentNullException("element");

            string path = element.InternalPath;


            // Empty segments are dropped, so leading, trailing or doubled slashes do not matter.
            // The path must start with "instance". For example, "/instance/level[2]/..." is
            // reduced to "level[2]/..." before the lookup.
            List<string> components = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

            // si la path no esta vacia, y el elemento esta en Instance...
            if (components.Count < 1 || components[0] != "instance")
                throw new PatternInstanceException(string.Format("Element with path {0} not found in instance", element.Path));

            // remover la parte qur dice Instance
            components.RemoveAt(0);

            //obtener el elemento de instancia que corresponde a la path provista
            object result = GetElement(components);
            // A null result, meaning an out-of-range index or an absent child, is returned as null
            // and not thrown, so callers must check for null.
            if (result != null && !(result is TElement))
                throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));

            return (TElement)result;
        }        
        #endregion
        #region ParseChildPath
        /// <summary>
        /// Parses the path to a child of this object.
        /// </summary>
        /// <param name="childPath">Child path in the form [ElementName][[Index]]</param>
        /// <param name="childName">Output with [ElementName]</param>
        /// <param name="childIndex">Output with [[Index]]</param>
        internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
        {            
            Match m = ms_Regex.Match(childPath);

            // If the name group is empty, for example on a path that starts with "[", the whole
            // raw path is kept as the name, so the caller's switch falls through to "not found".
            childName = childPath;
            if (m.Groups["name"].Length > 0)
                childName = m.Groups["name"].Value;

            childIndex = 0;
            // The regex groups are optional, so a path such as "level" with no brackets leaves
            // childIndex at 0, the first item. A bracketed index is 1-based in the path, so
            // "level[3]" gives childIndex 2. "level[0]" gives -1, which the callers treat as out
            // of range.
            if (m.Groups["index"].Length > 0 && int.TryParse(m.Groups["index"].Value, out childIndex))
            {
                childIndex = childIndex - 1;
            }
        }        
        #endregion
        #region GetElement
        /// <summary>
        /// Returns the XML element associated with this instance that corresponds to the specified element path.
        /// </summary>
        /// <param name="path">List of elements to seek in this instance.</param>
        /// <returns>PatternInstanceElement corresponding to the specified path, if it can be found in this instance.</returns>
        internal object GetElement(List<string> path)
        {
            //Si path esta vacia terminamos devolviendo este mismo elemento
            if (path.Count == 0)
                return this;

            //Obtener el nombre del proximo componente
            string childName;
            int childIndex;
            ParseChildPath(path[0], out childName, out childIndex);

            //remover el nombre del child en el path
            path.RemoveAt(0);

            // The path list is changed in place: each level of the lookup removes its own leading
            // segment before passing the rest down.
            switch (childName)
            {
                case "transaction":
                    {
                        if (this.Transaction != null)
                            return this.Transaction.GetElement(path);
                        return null;
                    }
                case "controller":
                    {
                        if (this.Controller != null)
                            return this.Controller.GetElement(path);
                        return null;
                    }
                case "level":
                    {
                        // The index comes from ParseChildPath, so it is 0-based here. An index
                        // outside the range gives null instead of an exception.
                        if (this.Levels != null && childIndex >= 0 && childIndex < this.Levels.Count)
                            return this.Levels[childIndex].GetElement(path);
                        return null;
                    }
                case "categories":
                    {
                        if (this.Categories != null)
                            return this.Categories.GetElement(path);
                        return null;
                    }
                case "documentation":
                    {
                        // "documentation" with nothing after it returns the whole collection. Any
                        // deeper path must continue with "content" or "content[n]".
                        if (path.Count == 0)
                            return this.Documentation;
                        
                        string contentName;
                        int contentIndex;
                        ParseChildPath(path[0], out contentName, out contentIndex);

                        if (contentName != "content")
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, this.GetType()));

                        //remover el nombre del child en el path
                        path.RemoveAt(0);

                        if (this.Documentation != null && contentIndex >= 0 && contentIndex < this.Documentation.Count) 
                            return this.Documentation[contentIndex].GetElement(path);

                        return null;

                    }
            }

            // Only a name that is not recognized throws. A recognized name whose element is absent
            // gives null instead.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }
        #endregion
        #region ToString
        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>Type name.</returns>
        public override string ToString()
        {
            return "PXTools Work With Pattern Instance";
        }
        #endregion
        #endregion
        #region Static Methods
        /// <summary>
        /// Loads the instance from a Pattern Instance
        /// </summary>
        /// <param name="instance">Pattern Instance</param>
        /// <returns>PXWorkWithInstance</returns>
        public static PXWorkWithInstance Load(PatternInstance instance)
        {
            // The license check reads instance.Model before the null guard below, so a null
            // instance fails here and not with ArgumentNullException.
            SyriVia.Patterns.PXTools.License.License.CheckLicense(false, instance.Model);

            if (instance == null)
                throw new ArgumentNullException("instance");

            // Load returns the same cached object on every call until the instance changes.
            // Changes made to the returned object are shared by every caller and are not written
            // back unless SaveTo is called.
            PXWorkWithInstance cachedInstance = instance.GetPropertyValue<PXWorkWithInstance>(k_CacheProperty);

            if (cachedInstance != null)
                return cachedInstance;

            PXWorkWithInstance data = new PXWorkWithInstance(instance);
            // Prepare runs before the object is cached. Cached copies therefore already have
            // "<default>" navigation values replaced by the template values.
            data.Prepare();
            data.PatternInstace = instance;
            // The cached object stays valid only until the pattern part raises InstanceChanged.
            // The handler then clears the cache property, so the next Load rebuilds it from the
            // element tree. Without this subscription, edits to the instance would never be seen
            // through Load.
            instance.PatternPart.InstanceChanged += data.AssociatedInstance_InstanceChanged;
            instance.SilentSetPropertyValue(k_CacheProperty, data);

            return data;
        }

        /// <summary>
        /// Loads the instance from a Pattern Instance
        /// </summary>
        /// <param name="instance">Pattern Instance</param>
        /// <returns>PXWorkWithInstance</returns>
        public static PXWorkWithInstance FastLoad(PatternInstance instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            // FastLoad skips the license check, the cache and Prepare. Its result can still hold
            // "<default>" in AfterInsert, AfterUpdate and AfterDelete, and a fresh object is built
            // on every call.
            var data = new PXWorkWithInstance(instance);
            data.PatternInstace = instance;
            return data;
        }

        private void AssociatedInstance_InstanceChanged(object sender, InstanceChangedEventArgs args)
        {
            args.Instance.PatternPart.InstanceChanged -= AssociatedInstance_InstanceChanged;
            args.Instance.ResetProperty(k_CacheProperty);
        }
        #endregion
        #region Settings
        /// <summary>
        /// Gets the settings.
        /// </summary>
        public PXWorkWithSettings Settings
        { 
            get
            {
                return PXWorkWithSettings.Get(this.Model);
            }
        }

        /// <summary>
        /// Prepares this instance for generation.  If this instance already was prepared, this method does nothing.
        /// </summary>
        private void Prepare()
        {
            //Do nothing if already prepared
            if (m_Prepared)
                return;

            SetNavigationOptions();

            m_Prepared = true;
        }

        private void SetNavigationOptions()
        {
            // Only the "<default>" placeholder is replaced. Explicit values are kept, and because
            // the replacement goes through the setters, the replaced values count as explicit
            // afterwards.
            if (AfterInsert == AfterInsertValue.Default)
                AfterInsert = this.Settings.Template.AfterInsert;

            if (AfterUpdate == AfterUpdateValue.Default)
                AfterUpdate = this.Settings.Template.AfterUpdate;

            if (AfterDelete == AfterDeleteValue.Default)
                AfterDelete = this.Settings.Template.AfterDelete;
        }
        #endregion
        #region Enumerations
        /// <summary>
        /// Returns the selection grids and the grid sections of the views of every level.
        /// </summary>
        internal IEnumerable<UGridElement> AllGridElements()
        {
            foreach (LevelElement level in Levels)
            {
                if (level.Selection != null)
                    yield return level.Selection;

                if (level.View != null)
                {
                    foreach (SectionElement section in level.View.Sections)
                    {
                        // Only sections whose Type is "Grid" are returned, together with each
                        // level's selection grid.
                        if (section.Type == "Grid")
                            yield return section;
                    }
                }
            }
        }

        private IEnumerable<SectionElement> AllSections()
        {
            foreach (LevelElement level in Levels)
            {
                if (level.View != null)
                {
                    foreach (SectionElement section in level.View.Sections)
                        yield return section;
                }
            }
        }

        private IEnumerable<AttributeElement> AllAttributes()
        {
            foreach (LevelElement level in Levels)
            {
                if (level.Selection != null)
                {
                    foreach (LayoutElement layout in level.Selection.Layouts.Layouts)
                    {
                        foreach (AttributeElement attribute in layout.Attributes.Attributes)
                            yield return attribute;
                    }
                }

                if (level.View != null)
                {
                    foreach (SectionElement section in level.View.Sections.Sections)
                    {
                        foreach (LayoutElement layout in section.Layouts.Layouts)
                        {
                            foreach (AttributeElement attribute in layout.Attributes.Attributes)
                                yield return attribute;
                        }
                    }
                }
            }
        }
        #endregion
        #region PatternInstace
        /// <summary>
        /// Gets or sets the PatternInstance this object was loaded from.
        /// </summary>
        public PatternInstance PatternInstace
        {
            get
            {
                return m_PatternInstace;
            }
            set
            {
                m_PatternInstace = value;
            }
        }

        /// <summary>
        /// Gets the folder that contains the associated pattern instance.
        /// </summary>
        public Folder ParentFolder
        {
            get
            {
                // This reads m_PatternInstace, which is set only by Load and FastLoad, or by
                // assigning PatternInstace.
                return Global.GetParentFolder(m_PatternInstace.Parent);
            }
        }
        #endregion
    }
}
