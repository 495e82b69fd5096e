/*
 * Wraps a pattern instance element of type "Transaction" as a typed object and converts it in both
 * directions. Each scalar setting is kept next to a flag that says whether it still holds its
 * default; every setter clears that flag. LoadFrom fills the object from the element's attributes
 * and named children, and SaveTo writes back only the settings whose flag is cleared, followed by
 * the child elements. Clone copies the settings through the setters, and GetElement walks a path
 * of child names down to a nested element. The transaction and template web panel are stored as
 * KBObjectReference and resolved on first read through Instance.Model, which is reached through
 * Parent.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using KB = Artech.Architecture.Common.Objects;
using Artech.Common.Properties;
using GX = Artech.Genexus.Common;
using GXObjs = Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	#region TransactionElement

	/// <summary>
	/// Implements IPXWorkWithInstanceElement so it can sit in the instance element tree; the
	/// explicit interface members for Parent and Clone just forward to the public ones.
	/// </summary>
	public class TransactionElement : IPXWorkWithInstanceElement
	{
		#region Declarations

		/// <summary>
		/// Holds "&lt;Unknown&gt;" after Initialize and gets the source element's name only in
		/// LoadFrom.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// m_Name caches the resolved transaction, while m_NameReference is the form that is
		/// persisted; after LoadFrom only the reference is set, and the Name getter fills the
		/// cache.
		/// </summary>
		private GXObjs.Transaction m_Name;
		private KBObjectReference m_NameReference;
		private bool m_IsNameDefault;

		/// <summary>
		/// Every setting from here on pairs a value with an Is...Default flag: Initialize sets the
		/// flag to true, any setter call sets it to false even when the value is unchanged, and
		/// SaveAttribute writes the value only when the flag is false.
		/// </summary>
		private string m_MasterPage;
		private bool m_IsMasterPageDefault;

		private string m_Theme;
		private bool m_IsThemeDefault;

		private string m_NewLines;
		private bool m_IsNewLinesDefault;

		private string m_AddLines;
		private bool m_IsAddLinesDefault;

		private string m_InsertContext;
		private bool m_IsInsertContextDefault;

		private string m_Type;
		private bool m_IsTypeDefault;

		private bool m_IsMain;
		private bool m_IsIsMainDefault;

		private bool m_UpdateTransaction;
		private bool m_IsUpdateTransactionDefault;

		private string m_UpdateTransactionForm;
		private bool m_IsUpdateTransactionFormDefault;

		private string m_BusinessComponent;
		private bool m_IsBusinessComponentDefault;

		private bool m_IsGXFlowTask;
		private bool m_IsIsGXFlowTaskDefault;

		private string m_AuditData;
		private bool m_IsAuditDataDefault;

		private string m_AttributesPrefix;
		private bool m_IsAttributesPrefixDefault;

		private string m_BackLink;
		private bool m_IsBackLinkDefault;

		private bool m_BackLinkView;
		private bool m_IsBackLinkViewDefault;

		private bool m_BackLinkReset;
		private bool m_IsBackLinkResetDefault;

		private string m_AfterTrn;
		private bool m_IsAfterTrnDefault;

		/// <summary>
		/// The cached object, its reference and its cached name are kept in step by the
		/// TemplateObject setter; after LoadFrom only the reference is known.
		/// </summary>
		private GXObjs.WebPanel m_TemplateObject;
		private KBObjectReference m_TemplateObjectReference;
		private string m_TemplateObjectName;
		private bool m_IsTemplateObjectDefault;

		/// <summary>
		/// Keys, Layouts and Actions stay null until assigned, so callers must null-check them; the
		/// other child elements are created in Initialize and exist for the whole life of the
		/// object.
		/// </summary>
		private ParametersElement m_Parameters;
		private TransactionKeysElement m_Keys;
		private TransactionLayoutsElement m_Layouts;
		private CodesElement m_Codes;
		private ActionsElement m_Actions;
		private ConfirmsElement m_Confirms;
		private VariablesElement m_Variables;

		private HelpElement m_Help;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Must be set before Instance, or any lazy Name or TemplateObject lookup, is used, because
		/// those go through the parent chain.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;

		/// <summary>
		/// Stays null until LoadFrom or SaveTo copies the path from a pattern element.
		/// </summary>
		private string m_InternalPath;

		#endregion

		#region Constructors

		/// <summary>
		/// Runs Initialize so the always-present child collections exist; Parent is left unset.
		/// </summary>
		public TransactionElement()
		{
			this.Initialize();
		}

		public TransactionElement(Artech.Genexus.Common.Objects.Transaction name)
		{
			// Initialize must run first because it would otherwise overwrite the name and reset
			// its default flag.
			this.Initialize();

			// Assigning through the property builds the reference and marks the name as
			// non-default, so SaveTo will persist it.
			this.Name = name;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets every setting to its default and recreates the child collections, dropping any
		/// existing children; m_Parent and m_InternalPath are not touched. LoadFrom calls it, so
		/// loading replaces the current contents instead of merging with them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;

			m_MasterPage = "<default>";
			m_IsMasterPageDefault = true;

			m_Theme = "<default>";
			m_IsThemeDefault = true;

			m_NewLines = "<default>";
			m_IsNewLinesDefault = true;

			m_AddLines = "<default>";
			m_IsAddLinesDefault = true;

			// Defaults for string settings come from the well-known value classes at the end of
			// the class, so they match the constants that callers compare against.
			m_InsertContext = TransactionElement.InsertContextValue.Enable;
			m_IsInsertContextDefault = true;

			m_Type = TransactionElement.TypeValue.Transaction;
			m_IsTypeDefault = true;

			m_IsMain = false;
			m_IsIsMainDefault = true;

			m_UpdateTransaction = true;
			m_IsUpdateTransactionDefault = true;

			m_UpdateTransactionForm = TransactionElement.UpdateTransactionFormValue.Default;
			m_IsUpdateTransactionFormDefault = true;

			m_BusinessComponent = TransactionElement.BusinessComponentValue.Default;
			m_IsBusinessComponentDefault = true;

			m_IsGXFlowTask = false;
			m_IsIsGXFlowTaskDefault = true;

			m_AuditData = TransactionElement.AuditDataValue.Default;
			m_IsAuditDataDefault = true;

			// Defaults to an empty string rather than null; with its flag still true,
			// SaveAttribute skips it anyway.
			m_AttributesPrefix = "";
			m_IsAttributesPrefixDefault = true;

			m_BackLink = TransactionElement.BackLinkValue.Enabled;
			m_IsBackLinkDefault = true;

			m_BackLinkView = true;
			m_IsBackLinkViewDefault = true;

			m_BackLinkReset = false;
			m_IsBackLinkResetDefault = true;

			m_AfterTrn = TransactionElement.AfterTrnValue.CallLevelsControllers;
			m_IsAfterTrnDefault = true;

			m_TemplateObject = null;
			m_TemplateObjectReference = null;
			m_TemplateObjectName = null;
			m_IsTemplateObjectDefault = true;

			// Parameters gets a parent but no element name, unlike the collections below.
			m_Parameters = new ParametersElement();
			m_Parameters.Parent = this;

			// Left null on purpose; SaveTo, Clone and GetElement all check for null before using
			// them.
			m_Keys = null;
			m_Layouts = null;

			m_Codes = new CodesElement();
			m_Codes.Parent = this;
			m_Codes.ElementName = "codes";

			m_Actions = null;

			m_Confirms = new ConfirmsElement();
			m_Confirms.Parent = this;
			m_Confirms.ElementName = "confirms";

			m_Variables = new VariablesElement();
			m_Variables.Parent = this;
			m_Variables.ElementName = "variables";

			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region Properties



		/// <summary>
		/// Gets the PWWInstance object.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// Delegates to the parent, so it throws NullReferenceException while Parent is null.
			get { return this.Parent.Instance; }
		}


		/// <summary>
		/// Gets the parent element.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			// Internal so that only the containing element or a child setter in this assembly can
			// reparent the element.
			internal set { m_Parent = value; }
		}


		/// <summary>
		/// Gets the parent element.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		/// <summary>
		/// Gets the element name (for elements that exist in collections of other elements) or the
		/// element parameter name (for elements that are values of their parents).
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}



		/// <summary>
		/// The getter loads the transaction from the model the first time it is needed and caches
		/// it; the cast throws InvalidCastException if the reference resolves to an object of
		/// another class.
		/// </summary>
		public GX.Objects.Transaction Name
		{
			get
			{
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (GX.Objects.Transaction)m_NameReference.GetKBObject(this.Instance.Model);
				}

				return m_Name;
			}
			set
			{
				// Passing null clears both the cached object and the reference but still marks the
				// setting non-default; SaveAttribute then skips it because the value is null.
				m_Name = value;
				m_NameReference = (value != null ? new KBObjectReference(value) : null);
				m_IsNameDefault = false;
			}
		}


		/// <summary>
		/// Returns null when no transaction is set or resolved; reading it can trigger the lazy
		/// model lookup in Name.
		/// </summary>
		public string NameName
		{
			get { return (this.Name != null ? this.Name.Name : null); }
		}



		/// <summary>
		/// As with every setter here, assigning "&lt;default&gt;" explicitly still clears the flag,
		/// so SaveTo writes the literal string "&lt;default&gt;".
		/// </summary>
		public string MasterPage
		{
			get { return m_MasterPage; }
			set
			{
				m_MasterPage = value;
				m_IsMasterPageDefault = false;
			}
		}


		public string Theme
		{
			get { return m_Theme; }
			set
			{
				m_Theme = value;
				m_IsThemeDefault = false;
			}
		}


		public string NewLines
		{
			get { return m_NewLines; }
			set
			{
				m_NewLines = value;
				m_IsNewLinesDefault = false;
			}
		}


		public string AddLines
		{
			get { return m_AddLines; }
			set
			{
				m_AddLines = value;
				m_IsAddLinesDefault = false;
			}
		}


		public string InsertContext
		{
			get { return m_InsertContext; }
			set
			{
				m_InsertContext = value;
				m_IsInsertContextDefault = false;
			}
		}


		public string Type
		{
			get { return m_Type; }
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}


		public bool IsMain
		{
			get { return m_IsMain; }
			set
			{
				m_IsMain = value;
				m_IsIsMainDefault = false;
			}
		}


		public bool UpdateTransaction
		{
			get { return m_UpdateTransaction; }
			set
			{
				m_UpdateTransaction = value;
				m_IsUpdateTransactionDefault = false;
			}
		}


		public string UpdateTransactionForm
		{
			get { return m_UpdateTransactionForm; }
			set
			{
				m_UpdateTransactionForm = value;
				m_IsUpdateTransactionFormDefault = false;
			}
		}


		public string BusinessComponent
		{
			get { return m_BusinessComponent; }
			set
			{
				m_BusinessComponent = value;
				m_IsBusinessComponentDefault = false;
			}
		}


		public bool IsGXFlowTask
		{
			get { return m_IsGXFlowTask; }
			set
			{
				m_IsGXFlowTask = value;
				m_IsIsGXFlowTaskDefault = false;
			}
		}


		public string AuditData
		{
			get { return m_AuditData; }
			set
			{
				m_AuditData = value;
				m_IsAuditDataDefault = false;
			}
		}


		public string AttributesPrefix
		{
			get { return m_AttributesPrefix; }
			set
			{
				m_AttributesPrefix = value;
				m_IsAttributesPrefixDefault = false;
			}
		}


		public string BackLink
		{
			get { return m_BackLink; }
			set
			{
				m_BackLink = value;
				m_IsBackLinkDefault = false;
			}
		}


		public bool BackLinkView
		{
			get { return m_BackLinkView; }
			set
			{
				m_BackLinkView = value;
				m_IsBackLinkViewDefault = false;
			}
		}


		public bool BackLinkReset
		{
			get { return m_BackLinkReset; }
			set
			{
				m_BackLinkReset = value;
				m_IsBackLinkResetDefault = false;
			}
		}


		public string AfterTrn
		{
			get { return m_AfterTrn; }
			set
			{
				m_AfterTrn = value;
				m_IsAfterTrnDefault = false;
			}
		}


		/// <summary>
		/// Resolves lazily through Instance.Model in the same way as Name, and caches the web panel
		/// after the first lookup.
		/// </summary>
		public GX.Objects.WebPanel TemplateObject
		{
			get
			{
				if (m_TemplateObject == null && m_TemplateObjectReference != null)
				{
					m_TemplateObject = (GX.Objects.WebPanel)m_TemplateObjectReference.GetKBObject(this.Instance.Model);
				}

				return m_TemplateObject;
			}
			set
			{
				m_TemplateObject = value;
				m_TemplateObjectReference = (value != null ? new KBObjectReference(value) : null);
				// Refreshes the cached name together with the object, so TemplateObjectName does
				// not return a stale name after reassignment.
				m_TemplateObjectName = (value != null ? value.Name : null);
				m_IsTemplateObjectDefault = false;
			}
		}


		/// <summary>
		/// Read-only; gets the name from the reference through GetName without loading the web
		/// panel, and stays null when there is no reference.
		/// </summary>
		public string TemplateObjectName
		{
			get
			{
				if (m_TemplateObjectName == null && m_TemplateObjectReference != null)
				{
					m_TemplateObjectName = this.m_TemplateObjectReference.GetName(this.Instance.Model);
				}

				return m_TemplateObjectName;
			}
		}


		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			set
			{
				// Null is rejected so that Clone can call Parameters.Clone without a check; the
				// new element is then reparented to this one.
				if (value == null) throw new ArgumentNullException("value");
				m_Parameters = value;
				m_Parameters.Parent = this;
			}
		}


		public TransactionKeysElement Keys
		{
			get { return m_Keys; }
			// The value must not be null, because the setter dereferences it to set Parent; this
			// setter cannot clear Keys back to null. The same holds for Layouts and Actions.
			set
			{
				m_Keys = value;
				m_Keys.Parent = this;
			}
		}


		public TransactionLayoutsElement Layouts
		{
			get { return m_Layouts; }
			set
			{
				m_Layouts = value;
				m_Layouts.Parent = this;
			}
		}


		/// <summary>
		/// Read-only: the collection instance is the one created in Initialize, and LoadFrom and
		/// AddCode fill it in place.
		/// </summary>
		public CodesElement Codes
		{
			get { return m_Codes; }
		}


		public ActionsElement Actions
		{
			get { return m_Actions; }
			set
			{
				m_Actions = value;
				m_Actions.Parent = this;
			}
		}


		public ConfirmsElement Confirms
		{
			get { return m_Confirms; }
		}


		public VariablesElement Variables
		{
			get { return m_Variables; }
		}


		public HelpElement Help
		{
			get { return m_Help; }
		}


		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}


		/// <summary>
		/// Appends a fresh, default-initialised code to the end of the collection and returns it so
		/// the caller can configure it.
		/// </summary>
		public CodeElement AddCode()
		{
			CodeElement codeElement = new CodeElement();
			m_Codes.Add(codeElement);
			
			return codeElement;
		}

		public ConfirmElement AddConfirm()
		{
			ConfirmElement confirmElement = new ConfirmElement();
			m_Confirms.Add(confirmElement);

			return confirmElement;
		}

		public ConfirmElement AddConfirm(string name)
		{
			ConfirmElement confirmElement = new ConfirmElement(name);
			m_Confirms.Add(confirmElement);

			return confirmElement;
		}

		/// <summary>
		/// Matches by string ==, which compares ordinally and is case-sensitive; the first matching
		/// confirm is returned.
		/// </summary>
		public ConfirmElement FindConfirm(string name)
		{
			return this.Confirms.Find(delegate(ConfirmElement confirmElement)
									   {
										   return confirmElement.Name == name;
									   });
		}

		public VariableElement AddVariable()
		{
			VariableElement variableElement = new VariableElement();
			m_Variables.Add(variableElement);

			return variableElement;
		}

		/// <summary>
		/// Uses the name-taking constructor, so the variable is created with its name already set.
		/// </summary>
		public VariableElement AddVariable(string name)
		{
			VariableElement variableElement = new VariableElement(name);
			m_Variables.Add(variableElement);

			return variableElement;
		}

		/// <summary>
		/// Like FindConfirm, this is an exact, case-sensitive name comparison.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return this.Variables.Find(delegate(VariableElement variableElement)
									   {
										   return variableElement.Name == name;
									   });
		}

		public HelpParagraphElement AddHelpParagraph()
		{
			HelpParagraphElement helpParagraphElement = new HelpParagraphElement();
			m_Help.Add(helpParagraphElement);

			return helpParagraphElement;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);

			return documentationContentElement;
		}


		/// <summary>
		/// Gets the full instance element path for this element.
		/// For example, a child named 'x' inside element 'node1' inside element 'node2' yields this path:
		/// '/node2/node1/x'
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}


		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			#region Load element

			if (element == null) throw new ArgumentNullException("element");
			// Only elements typed "Transaction" are accepted; any other type throws
			// PatternInstanceException before any state changes.
			if (element.Type != "Transaction") throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Transaction"));

			// Clears the current state first, so settings absent from the element keep their
			// Initialize defaults and old children are discarded.
			this.Initialize();

			m_ElementName = element.Name;

			// Only the reference is read here, and Name resolves it on demand. The default flag is
			// read under "name" while the value is stored under "nameReference".
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			m_MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
			m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");

			m_Theme = element.Attributes.GetPropertyValue<string>("theme");
			m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");

			m_NewLines = element.Attributes.GetPropertyValue<string>("newLines");
			m_IsNewLinesDefault = element.Attributes.IsPropertyDefault("newLines");

			m_AddLines = element.Attributes.GetPropertyValue<string>("addLines");
			m_IsAddLinesDefault = element.Attributes.IsPropertyDefault("addLines");

			m_InsertContext = element.Attributes.GetPropertyValue<string>("insertContext");
			m_IsInsertContextDefault = element.Attributes.IsPropertyDefault("insertContext");

			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");

			// Boolean settings are read with the same typed getter and paired default check as the
			// string settings.
			m_IsMain = element.Attributes.GetPropertyValue<bool>("isMain");
			m_IsIsMainDefault = element.Attributes.IsPropertyDefault("isMain");

			m_UpdateTransaction = element.Attributes.GetPropertyValue<bool>("updateTransaction");
			m_IsUpdateTransactionDefault = element.Attributes.IsPropertyDefault("updateTransaction");

			m_UpdateTransactionForm = element.Attributes.GetPropertyValue<string>("updateTransactionForm");
			m_IsUpdateTransactionFormDefault = element.Attributes.IsPropertyDefault("updateTransactionForm");

			m_BusinessComponent = element.Attributes.GetPropertyValue<string>("businessComponent");
			m_IsBusinessComponentDefault = element.Attributes.IsPropertyDefault("businessComponent");

			m_IsGXFlowTask = element.Attributes.GetPropertyValue<bool>("isGXFlowTask");
			m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");

			m_AuditData = element.Attributes.GetPropertyValue<string>("auditData");
			m_IsAuditDataDefault = element.Attributes.IsPropertyDefault("auditData");

			m_AttributesPrefix = element.Attributes.GetPropertyValue<string>("attributesPrefix");
			m_IsAttributesPrefixDefault = element.Attributes.IsPropertyDefault("attributesPrefix");

			m_BackLink = element.Attributes.GetPropertyValue<string>("backLink");
			m_IsBackLinkDefault = element.Attributes.IsPropertyDefault("backLink");

			m_BackLinkView = element.Attributes.GetPropertyValue<bool>("backLinkView");
			m_IsBackLinkViewDefault = element.Attributes.IsPropertyDefault("backLinkView");

			m_BackLinkReset = element.Attributes.GetPropertyValue<bool>("backLinkReset");
			m_IsBackLinkResetDefault = element.Attributes.IsPropertyDefault("backLinkReset");

			m_AfterTrn = element.Attributes.GetPropertyValue<string>("afterTrn");
			m_IsAfterTrnDefault = element.Attributes.IsPropertyDefault("afterTrn");

			// The cached template name is left null; TemplateObjectName derives it later from this
			// reference.
			m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
			m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");

			// Children are matched by name and any unrecognised name is ignored. A single child
			// such as "parameters" is loaded whole and assigned through its setter, which sets
			// Parent; a collection such as "codes" is expanded item by item into the collection
			// that Initialize created.
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "parameters":
						ParametersElement parametersElement = new ParametersElement();
						parametersElement.LoadFrom(childElement);
						// The setter rejects null and reparents the new ParametersElement to this
						// transaction.
						this.Parameters = parametersElement;
						break;
					case "keys":
						TransactionKeysElement transactionKeysElement = new TransactionKeysElement();
						transactionKeysElement.LoadFrom(childElement);
						this.Keys = transactionKeysElement;
						break;
					case "layouts":
						TransactionLayoutsElement transactionLayoutsElement = new TransactionLayoutsElement();
						transactionLayoutsElement.LoadFrom(childElement);
						this.Layouts = transactionLayoutsElement;
						break;
					case "codes":
						// Each child of "codes" becomes one CodeElement, and the saved order is
						// kept, so loading two code children yields Codes[0] and Codes[1] in the
						// same order.
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement codeItem in childElement.Children)
						{
							CodeElement codeElement = new CodeElement();
							codeElement.LoadFrom(codeItem);
							this.Codes.Add(codeElement);
						}
						break;
					case "actions":
						ActionsElement actionsElement = new ActionsElement();
						actionsElement.LoadFrom(childElement);
						this.Actions = actionsElement;
						break;
					case "confirms":
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement confirmItem in childElement.Children)
						{
							ConfirmElement confirmElement = new ConfirmElement();
							confirmElement.LoadFrom(confirmItem);
							this.Confirms.Add(confirmElement);
						}
						break;
					case "variables":
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement variableItem in childElement.Children)
						{
							VariableElement variableElement = new VariableElement();
							variableElement.LoadFrom(variableItem);
							this.Variables.Add(variableElement);
						}
						break;
					case "help":
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement helpItem in childElement.Children)
						{
							HelpParagraphElement helpParagraphElement = new HelpParagraphElement();
							helpParagraphElement.LoadFrom(helpItem);
							this.Help.Add(helpParagraphElement);
						}
						break;
					case "documentation":
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement contentItem in childElement.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(contentItem);
							this.Documentation.Add(documentationContentElement);
						}
						break;
				}
			}

			#endregion
		}

		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			#region Save to element

			if (element == null) throw new ArgumentNullException("element");
			// Mirrors the type check in LoadFrom so an element of another type is never
			// overwritten.
			if (element.Type != "Transaction") throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Transaction"));

			// The target is reset before writing, so attributes or children it held before do not
			// survive next to the new ones.
			element.Initialize();

			// The "PatternInstanceElementIsSerializing" marker is set silently for the length of
			// the write and removed at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// For example, IsMain left at its default is not written at all, but after IsMain =
			// false is assigned the flag is cleared and "isMain" is written as false. The name is
			// written as a reference under "nameReference", which matches what LoadFrom reads
			// back.
			this.SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			this.SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
			this.SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
			this.SaveAttribute(element, "newLines", m_NewLines, m_IsNewLinesDefault);
			this.SaveAttribute(element, "addLines", m_AddLines, m_IsAddLinesDefault);
			this.SaveAttribute(element, "insertContext", m_InsertContext, m_IsInsertContextDefault);
			this.SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			this.SaveAttribute(element, "isMain", m_IsMain, m_IsIsMainDefault);
			this.SaveAttribute(element, "updateTransaction", m_UpdateTransaction, m_IsUpdateTransactionDefault);
			this.SaveAttribute(element, "updateTransactionForm", m_UpdateTransactionForm, m_IsUpdateTransactionFormDefault);
			this.SaveAttribute(element, "businessComponent", m_BusinessComponent, m_IsBusinessComponentDefault);
			this.SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
			this.SaveAttribute(element, "auditData", m_AuditData, m_IsAuditDataDefault);
			this.SaveAttribute(element, "attributesPrefix", m_AttributesPrefix, m_IsAttributesPrefixDefault);
			this.SaveAttribute(element, "backLink", m_BackLink, m_IsBackLinkDefault);
			this.SaveAttribute(element, "backLinkView", m_BackLinkView, m_IsBackLinkViewDefault);
			this.SaveAttribute(element, "backLinkReset", m_BackLinkReset, m_IsBackLinkResetDefault);
			this.SaveAttribute(element, "afterTrn", m_AfterTrn, m_IsAfterTrnDefault);
			this.SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);

			if (m_Parameters != null)
			{
				// Parameters is looked up as an existing child by name, while keys, layouts and
				// actions are added as new children.
				Artech.Packages.Patterns.Objects.PatternInstanceElement parametersElement = element.Children["parameters"];
				m_Parameters.SaveTo(parametersElement);
			}

			if (m_Keys != null)
			{
				Artech.Packages.Patterns.Objects.PatternInstanceElement keysElement = element.Children.AddNewElement("keys");
				m_Keys.SaveTo(keysElement);
			}

			if (m_Layouts != null)
			{
				Artech.Packages.Patterns.Objects.PatternInstanceElement layoutsElement = element.Children.AddNewElement("layouts");
				m_Layouts.SaveTo(layoutsElement);
			}
			
			if (m_Codes != null)
			{
				// The "codes" container is created only when there is at least one code; with an
				// empty collection the loop below does not run, so the missing container is never
				// looked up.
				if (m_Codes.Count > 0)
				{
					element.Children.AddNewElement("codes");
				}

				foreach (CodeElement codeElement in this.Codes)
				{
					// The container is looked up by name on each pass and gets one "code" child
					// per element, in collection order.
					Artech.Packages.Patterns.Objects.PatternInstanceElement codeChildElement = element.Children["codes"].Children.AddNewElement("code");
					codeElement.SaveTo(codeChildElement);
				}
			}

			if (m_Actions != null)
			{
				Artech.Packages.Patterns.Objects.PatternInstanceElement actionsElement = element.Children.AddNewElement("actions");
				m_Actions.SaveTo(actionsElement);
			}

			// Confirms, variables, help and documentation follow the same pattern as codes, with
			// item names "confirm", "variable", "paragraph" and "content"; GetElement expects
			// exactly these names.
			if (m_Confirms != null)
			{
				if (m_Confirms.Count > 0)
				{
					element.Children.AddNewElement("confirms");
				}

				foreach (ConfirmElement confirmElement in this.Confirms)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement confirmChildElement = element.Children["confirms"].Children.AddNewElement("confirm");
					confirmElement.SaveTo(confirmChildElement);
				}
			}

			if (m_Variables != null)
			{
				if (m_Variables.Count > 0)
				{
					element.Children.AddNewElement("variables");
				}

				foreach (VariableElement variableElement in this.Variables)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement variableChildElement = element.Children["variables"].Children.AddNewElement("variable");
					variableElement.SaveTo(variableChildElement);
				}
			}

			if (m_Help != null)
			{
				if (m_Help.Count > 0)
				{
					element.Children.AddNewElement("help");
				}

				foreach (HelpParagraphElement helpParagraphElement in this.Help)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement helpParagraphChildElement = element.Children["help"].Children.AddNewElement("paragraph");
					helpParagraphElement.SaveTo(helpParagraphChildElement);
				}
			}

			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContentElement in this.Documentation)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement documentationContentChildElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(documentationContentChildElement);
				}
			}

			// Taken after the write, so this object reports the path of the element it was just
			// saved to.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
			
			#endregion
		}

		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A value is written only when it was explicitly set and is not null; for example
			// AttributesPrefix left at its default "" is skipped, and so is a Name set to null.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}


		/// <summary>
		/// Every setting is copied through its setter, so every default flag in the clone ends up
		/// false and the clone's SaveTo writes all non-null settings, including ones that were
		/// still defaults here. The clone has no Parent, no InternalPath and the "&lt;Unknown&gt;"
		/// element name.
		/// </summary>
		public TransactionElement Clone()
		{
			TransactionElement clone = new TransactionElement();

			// Reading Name and TemplateObject can trigger the lazy model lookup, which needs this
			// element's Parent to be set when only a reference is held.
			clone.Name = this.Name;
			clone.MasterPage = this.MasterPage;
			clone.Theme = this.Theme;
			clone.NewLines = this.NewLines;
			clone.AddLines = this.AddLines;
			clone.InsertContext = this.InsertContext;
			clone.Type = this.Type;
			clone.IsMain = this.IsMain;
			clone.UpdateTransaction = this.UpdateTransaction;
			clone.UpdateTransactionForm = this.UpdateTransactionForm;
			clone.BusinessComponent = this.BusinessComponent;
			clone.IsGXFlowTask = this.IsGXFlowTask;
			clone.AuditData = this.AuditData;
			clone.AttributesPrefix = this.AttributesPrefix;
			clone.BackLink = this.BackLink;
			clone.BackLinkView = this.BackLinkView;
			clone.BackLinkReset = this.BackLinkReset;
			clone.AfterTrn = this.AfterTrn;
			clone.TemplateObject = this.TemplateObject;

			// Cloned without a check, because the Parameters setter never allows null.
			clone.Parameters = this.Parameters.Clone();
			if (this.Keys != null)
			{
				clone.Keys = this.Keys.Clone();
			}
			if (this.Layouts != null)
			{
				clone.Layouts = this.Layouts.Clone();
			}

			// Items are cloned one by one into the collections that the clone's own constructor
			// created, so the two objects share no child elements.
			foreach (CodeElement codeElement in this.Codes)
			{
				clone.Codes.Add(codeElement.Clone());
			}

			if (this.Actions != null)
			{
				clone.Actions = this.Actions.Clone();
			}

			foreach (ConfirmElement confirmElement in this.Confirms)
			{
				clone.Confirms.Add(confirmElement.Clone());
			}

			foreach (VariableElement variableElement in this.Variables)
			{
				clone.Variables.Add(variableElement.Clone());
			}

			foreach (HelpParagraphElement helpParagraphElement in this.Help)
			{
				clone.Help.Add(helpParagraphElement.Clone());
			}

			foreach (DocumentationContentElement documentationContentElement in this.Documentation)
			{
				clone.Documentation.Add(documentationContentElement.Clone());
			}

			return clone;
		}

		#endregion

		#region IPXWorkWithInstanceElement Members

		/// <summary>
		/// Gets a clone of this element.
		/// </summary>
		/// <returns>A clone of this element.</returns>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Gets the object that identifies the specified element by its path.
		/// 
		/// Each path entry has the format "child_name[child_index]", where "child_name" refers to
		/// the name of an element and "child_index" is a zero based index.
		/// </summary>
		/// <param name="path">The path to the element.</param>
		/// <returns>The element identified by the path or null if the element does not exist.</returns>
		internal object GetElement(List<string> path)
		{
			// An empty path means this element is the target; each level removes the entries it
			// consumes, so the caller's list is changed.
			if (path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			// The index from the first path entry is not used; only the name picks the branch.
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);

			path.RemoveAt(0);

			string secChildName;
			int secChildIndex;
			string code = childName;

			switch (code)
			{
				// Single child elements get the rest of the path; a null child falls through to
				// the null result at the end.
				case "parameters":
					if (this.Parameters != null)
					{
						return this.Parameters.GetElement(path);
					}
					break;

				case "keys":
					if (this.Keys != null)
					{
						return this.Keys.GetElement(path);
					}
					break;

				case "layouts":
					if (this.Layouts != null)
					{
						return this.Layouts.GetElement(path);
					}
					break;

				case "codes":
					// A path that ends at a collection name returns the collection itself rather
					// than an item.
					if (path.Count == 0)
					{
						return this.Codes;
					}

					// For example, path ["confirms", "confirm[1]"] parses "confirm" with index 1,
					// removes that entry, and asks Confirms[1] to resolve the now empty path.
					PXWorkWithInstance.ParseChildPath(path[0], out secChildName, out secChildIndex);
					// A wrong item name throws, but an index outside 0..Count-1 only yields null.
					if (secChildName != "code")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + secChildName, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Codes != null && secChildIndex >= 0 && secChildIndex < this.Codes.Count)
					{
						return this.Codes[secChildIndex].GetElement(path);
					}

					break;

				case "actions":
					if (this.Actions != null)
					{
						return this.Actions.GetElement(path);
					}
					break;

				case "confirms":
					if (path.Count == 0)
					{
						return this.Confirms;
					}

					PXWorkWithInstance.ParseChildPath(path[0], out secChildName, out secChildIndex);
					if (secChildName != "confirm")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + secChildName, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Confirms != null && secChildIndex >= 0 && secChildIndex < this.Confirms.Count)
					{
						return this.Confirms[secChildIndex].GetElement(path);
					}

					break;

				case "variables":
					if (path.Count == 0)
					{
						return this.Variables;
					}

					PXWorkWithInstance.ParseChildPath(path[0], out secChildName, out secChildIndex);
					if (secChildName != "variable")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + secChildName, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Variables != null && secChildIndex >= 0 && secChildIndex < this.Variables.Count)
					{
						return this.Variables[secChildIndex].GetElement(path);
					}

					break;

				case "help":
					if (path.Count == 0)
					{
						return this.Help;
					}

					PXWorkWithInstance.ParseChildPath(path[0], out secChildName, out secChildIndex);
					if (secChildName != "paragraph")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + secChildName, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Help != null && secChildIndex >= 0 && secChildIndex < this.Help.Count)
					{
						return this.Help[secChildIndex].GetElement(path);
					}

					break;

				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}

					PXWorkWithInstance.ParseChildPath(path[0], out secChildName, out secChildIndex);
					if (secChildName != "content")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + secChildName, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Documentation != null && secChildIndex >= 0 && secChildIndex < this.Documentation.Count)
					{
						return this.Documentation[secChildIndex].GetElement(path);
					}

					break;

				// Unknown child names throw instead of returning null, unlike a missing single
				// child or an out-of-range index.
				default:
					throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}

			// Reached when a named child is missing or an index is out of range.
			return null;
		}
		
		#endregion

		#region Object Overrides

		public override string ToString()
		{
			// Formats with the current culture; when no transaction is set, NameName is null and
			// the result is "Transaction ()".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Transaction ({0})", this.NameName);
		}

		#endregion

		#region Well-known values

		/// <summary>
		/// String constants for the string-typed settings; the "&lt;default&gt;" entries are the
		/// same literal that Initialize uses for MasterPage, Theme, NewLines and AddLines.
		/// </summary>
		public static class AfterTrnValue
		{
			public const string CallLevelsControllers = @"Call Levels Controllers";
			public const string CallOnlyInstanceController = @"Call Only Instance Controller";
			public const string ReturnToCaller = @"Return to Caller";
			public const string DoNothing = @"Do Nothing";
		}

		public static class AuditDataValue
		{
			public const string Default = @"<default>";
			public const string True = @"True";
			public const string False = @"False";
		}

		public static class BackLinkValue
		{
			public const string Enabled = @"Enabled";
			public const string Disabled = @"Disabled";
		}

		public static class BusinessComponentValue
		{
			public const string Default = @"<default>";
			public const string True = @"True";
			public const string False = @"False";
		}

		public static class InsertContextValue
		{
			public const string Enable = @"Enable";
			public const string Disable = @"Disable";
		}

		/// <summary>
		/// The allowed values of the Type setting; Initialize starts with Transaction.
		/// </summary>
		public static class TypeValue
		{
			public const string Transaction = @"Transaction";
			public const string Popup = @"Popup";
			public const string Component = @"Component";
		}

		public static class UpdateTransactionFormValue
		{
			public const string Default = @"<default>";
			public const string True = @"True";
			public const string False = @"False";
		}

		#endregion

	}
	#endregion
}
