/*
 * Static helpers for a GeneXus pattern generator. They turn pattern-instance XML nodes and
 * PatternInstanceElement trees into generated object names, code fragments (Call, Link and script
 * statements, plus code that saves and restores variables), theme class names, data types and
 * layout attribute text. Most readers go through AttributeValue, which yields "" for a null node
 * or a missing attribute, and most settings are read directly from GlobalConfigGeneral.Config.
 * Names flow from a type string or an ObjType into PanelName, which indexes ObjPrefixKey by the
 * enum value and applies the configured naming convention. LinkInControl and LinkCommand both
 * start from GXLink, which asks GetKBObject whether the target is a KB object or a literal. The
 * find-and-replace part scans every element of each pattern instance, keeps the elements whose
 * conditions all pass CheckCoincidence, and ReplaceInstances writes the new value and saves each
 * changed instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Common.Framework;
using Artech.Common.Helpers.Templates.Generator;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Specification;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Declared static and top-level because it defines extension methods on XmlNode
    /// (AttributeValue, NodeName, CommaList), which C# allows only in a non-nested, non-generic
    /// static class.
    /// </summary>
    public static class Global
    {
        #region Constants
        #region Prefix
        /// <summary>
        /// Public const strings are compiled into every assembly that reads them, so changing a
        /// value here needs those callers to be rebuilt.
        /// </summary>
        public const string TooltipTextPostfix = "_TTpTxt";
        public const string TooltipTextPostfixBug = "_TTTBug";
        #endregion
        public const String SupertypeLinkParams = "supertypeLinkParams";
        #endregion

        /// <summary>
        /// Indexed by (int)ObjType, so the order and count of these keys must match the ObjType
        /// enum exactly: 44 entries for values 0 to 43. For example, ObjType.Query is 8 and maps to
        /// "Query", and TrnWebForm is 6 and maps to the empty key. Inserting an enum member without
        /// inserting a key here shifts every name that follows.
        /// </summary>
        private static string[] ObjPrefixKey = new string[] {
            "Selection", "Tabular", "Prompt", "View", "Tabular", "Controller", "", "Export", "Query", "Chart",
            "WebPanel", "Component", "Popup", "List", "Process", "Report", "Selection", "Tabular", "Prompt", "Query",
            "Component", "Popup", "Selection", "Tabular", "Prompt", "Query", "Component", "Popup", "ExportIteration", "EntitySDT",
            "ExportRecord", "ImportRecords", "DeleteRecord", "AddDeletedRecord", "ReturnPositionAttribute", "Controller",
            "PXWWSmartDevice", "PXPRSmartDevice", "PXFCSmartDevice", "PXWorkWith", "PXParameterRequest", "PXFlowController", "", ""
        };

        #region GXTypes
        /// <summary>
        /// Each property builds a new Guid on every read. Guid is a value type, so comparisons such
        /// as those in GetPXPattern compare values and do not depend on which read produced them.
        /// </summary>
        public class GXType
        {
            public static Guid Empty { get { return new Guid("00000000-0000-0000-0000-000000000000"); } }
            public static Guid SDPanel { get { return new Guid("d82625fd-5892-40b0-99c9-5c8559c197fc"); } }
            public static Guid SDPanelPart { get { return new Guid("b4378a97-f9b2-4e05-b2f8-c610de258402"); } }
            public static Guid SDWorkWith { get { return new Guid("15cf49b5-fc38-4899-91b5-395d02d79889"); } }
            public static Guid Attribute { get { return new Guid("adbb33c9-0906-4971-833c-998de27e0676"); } }
            public static Guid Domain { get { return new Guid("00972a17-9975-449e-aab1-d26165d51393"); } }
            public static Guid Image { get { return new Guid("9fb193d9-64a4-4d30-b129-ff7c76830f7e"); } }
            public static Guid Transaction { get { return new Guid("1db606f2-af09-4cf9-a3b5-b481519d28f6"); } }
            public static Guid PXWorkWith { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF31"); } }
            public static Guid PXParameterRequest { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF32"); } }
            public static Guid PXComposer { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF33"); } }
            public static Guid PXOAV { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF34"); } }
            public static Guid PXSynchronization { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF35"); } }
            public static Guid PXFlowController { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF36"); } }
            public static Guid PXInstanceFindAndReplace { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF45"); } }
            /// <summary>
            /// Filled once, from the getters above, when the class is first used. It holds six
            /// pattern ids; the find-and-replace id is not among them.
            /// </summary>
            public static Guid[] PXToolsPatterns = new Guid[] {
                PXWorkWith,
                PXParameterRequest,
                PXComposer,
                PXOAV,
                PXSynchronization,
                PXFlowController
            };
        }

        public static class GXControlType
        {
            public const string Grid = "grid";
            public const string List = "list";
        }

        public static class GXModule
        {
            public const string PXTools = "";
        }
        #endregion 

        #region Public Enums

        /// <summary>
        /// GetPXPattern produces the first six members and falls back to None. Transaction is not
        /// produced by that method.
        /// </summary>
        public enum PXPattern 
        {
            WorkWith,
            ParameterRequest,
            Composer,
            OAV,
            Synchronization,
            FlowController,
            Transaction,
            None
        }

        /// <summary>
        /// Besides indexing ObjPrefixKey, PanelName groups members: the six *SDT members get an
        /// "SDT" suffix, and the six *UpdateGridRows members get the Update prefix and a "GridRows"
        /// suffix. NeedSecurityOnStart treats eight members as needing a security check on start.
        /// </summary>
        public enum ObjType
        {
            WorkWithMain,               //0
            WorkWithSubordinate,        //1
            Prompt,                     //2
            View,                       //3
            Tabular,                    //4
            Controller,                 //5
            TrnWebForm,                 //6
            ExportProc,                 //7
            Query,                      //8
            ChartProc,                  //9
            WebPanel,                   //10
            Component,                  //11
            Popup,                      //12
            List,                       //13
            Process,                    //14
            Report,                     //15
            WorkWithMainSDT,            //16
            WorkWithSubordinateSDT,     //17
            PromptSDT,                  //18
            QuerySDT,                   //19
            ComponentSDT,               //20
            PopupSDT,                   //21
            WorkWithMainUpdateGridRows, //22
            WorkWithSubordinateUpdateGridRows,//23  
            PromptUpdateGridRows,       //24
            QueryUpdateGridRows,        //25
            ComponentUpdateGridRows,    //26
            PopupUpdateGridRows,        //27
            SynchronizationExportIteration,     //28   
            SynchronizationEntitySDT,           //29
            SynchronizationExportRecord,        //30
            SynchronizationImportRecords,       //31
            SynchronizationDeleteRecord,        //32
            SynchronizationAddDeletedRecord,     //33
            SynchronizationReturnPositionAttribute, //34
            FlowController,             //35
            PXWWSmartDevice,            //36
            PXPRSmartDevice,            //37
            PXFCSmartDevice,            //38
            PXWorkWith,                 //39
            PXParameterRequest,         //40
            PXFlowController,           //41
            NoDefaultObject,            //42
            Transaction                 //43
        }

        /// <summary>
        /// PlatformToString has no case for None, so None falls to its default and reads as "Web".
        /// </summary>
        public enum Platform
        {
            Web,
            SmartDevice,
            None
        }
        #endregion

        #region Label Types

        /// <summary>
        /// Selects the three-letter prefix TextBlockName uses for label nodes: lbl for Label, lbd
        /// plus nameData for Data, and lbt for Title.
        /// </summary>
        public enum LabelType
        {
            Label,
            Data,
            Title
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the object type 
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static ObjType ObjectType(XmlNode level)
        {
            // The result starts as WebPanel, so any type not listed, including a missing attribute
            // (read as ""), maps to WebPanel. Matching is case-sensitive here, unlike the string
            // overload of PanelName and SelectionCallSentence, which lowercase the text first;
            // "Work With" maps to WorkWithMain.
            ObjType type = ObjType.WebPanel;
            switch (AttributeValue(level, "type"))
            {
                case "Query":
                    type = ObjType.Query;
                    break;
                case "Work With":
                    type = ObjType.WorkWithMain;
                    break;
                case "Component":
                    type = ObjType.Component;
                    break;
                case "Popup":
                    type = ObjType.Popup;
                    break;
                case "Prompt":
                    type = ObjType.Prompt;
                    break;
                case "List":
                    type = ObjType.List;
                    break;
                case "Process":
                    type = ObjType.Process;
                    break;
                case "Report":
                    type = ObjType.Report;
                    break;
                case "Web Panel":
                    type = ObjType.WebPanel;
                    break;

            }
            return type;
        }

        /// <summary>
        /// Returns the name that corresponds to the program where the view will be contained
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        public static String ViewName(String objName)
        {
            // Passes an empty explicit name, so the configured View convention is always applied
            // to objName and no caller-supplied name can override it.
            return PanelName("", objName, ObjType.View);
        }

        /// <summary>
        /// Returns panel description.
        /// </summary>
        /// <param name="description"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static String PanelDescription(String description, String nodeName)
        {
            // Only the exact empty string falls back to nodeName. A null description is not equal
            // to "" and is returned as it is.
            if (description == "")
            {
                return nodeName;
            }
            else
            {
                return description;
            }
        }

        /// <summary>
        /// Returns the panel name given the panel's genexus object
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        /// <exception cref="Artech.Packages.Patterns.PatternApplicationException">
        /// If the format string defined in the configuration file is invalid (=&lt; "<Object>").
        /// </exception>
        public static String PanelName(String name, String levelName, ObjType objType)
        {
            String ret = "";
            // A transaction's own structure type is named by the transaction, and an object with
            // no default type by its level, with no prefix.
            if (name == "" && (objType == ObjType.Transaction || objType == ObjType.NoDefaultObject))
            {
                return levelName;
            }
            // An explicit name wins over every convention; the convention builds a name only when
            // none was given.
            if (name == "")
            {
                // NamingConvention is read case-insensitively. Under "prefix", a configured value
                // such as "WW<Object>" loses its placeholder and is put in front, so level
                // "Customer" gives "WWCustomer". "suffix" appends it instead, giving "CustomerWW".
                // "formatstring" puts the level name where the placeholder is. Any other value
                // behaves like "prefix".
                switch (GlobalConfigGeneral.Config.Prefix("NamingConvention").ToLower())
                {
                    case "prefix":
                        ret = GlobalConfigGeneral.Config.Prefix(ObjPrefixKey[(int)objType]).Replace("<Object>", "") + levelName;
                        break;
                    case "suffix":
                        ret = levelName + GlobalConfigGeneral.Config.Prefix(ObjPrefixKey[(int)objType]).Replace("<Object>", "");
                        break;
                    case "formatstring":
                        // Only this branch can throw: FormatPanelName rejects a configured value
                        // that lacks the "<Object>" placeholder. The key is passed only so the
                        // error can name the type.
                        ret = FormatPanelName(GlobalConfigGeneral.Config.Prefix(ObjPrefixKey[(int)objType]), levelName, ObjPrefixKey[(int)objType]);
                        break;
                    default:
                        ret = GlobalConfigGeneral.Config.Prefix(ObjPrefixKey[(int)objType]).Replace("<Object>", "") + levelName;
                        break;
                }
                // These decorations are added after the convention. The Update prefix has only its
                // placeholder removed and always goes in front, whatever NamingConvention says, so
                // WorkWithMainUpdateGridRows (key "Selection") becomes the Update prefix, then the
                // Selection-based name, then "GridRows".
                if (objType == ObjType.WorkWithMainUpdateGridRows || objType == ObjType.WorkWithSubordinateUpdateGridRows ||
                    objType == ObjType.PromptUpdateGridRows || objType == ObjType.ComponentUpdateGridRows ||
                    objType == ObjType.QueryUpdateGridRows || objType == ObjType.PopupUpdateGridRows)
                {
                    ret = GlobalConfigGeneral.Config.Prefix("Update").Replace("<Object>", "") + ret + "GridRows";
                }
                else if(objType == ObjType.WorkWithMainSDT || objType == ObjType.WorkWithSubordinateSDT ||
                   objType == ObjType.PromptSDT || objType == ObjType.ComponentSDT ||
                   objType == ObjType.QuerySDT || objType == ObjType.PopupSDT)
                {
                    ret = ret + "SDT";
                }

            }
            else
            {
                ret = name;
            }
            return ret;
        }

        public static String PanelName(String name, String levelName, String objType)
        {
            // The same nine-name table appears in ObjectType and in the string overload of
            // SelectionCallSentence; a name added to only one of them makes the others fall back
            // to WebPanel. Here the text is lowercased first, so "Work With" and "work with" both
            // map to WorkWithMain.
            ObjType t = ObjType.WebPanel;
            switch (objType.ToLower())
            {
                case "query":
                    t = ObjType.Query;
                    break;
                case "work with":
                    t = ObjType.WorkWithMain;
                    break;
                case "component":
                    t = ObjType.Component;
                    break;
                case "popup":
                    t = ObjType.Popup;
                    break;
                case "prompt":
                    t = ObjType.Prompt;
                    break;
                case "list":
                    t = ObjType.List;
                    break;
                case "process":
                    t = ObjType.Process;
                    break;
                case "report":
                    t = ObjType.Report;
                    break;
                case "web panel":
                    t = ObjType.WebPanel;
                    break;
            }
            return PanelName(name, levelName, t);
        }

        public static String FormatPanelName(String formatStr, String objName, String key)
        {
            // Replaces every occurrence of the placeholder: format "<Object>WW" with objName
            // "Customer" gives "CustomerWW". The key is used only in the error message.
            if (formatStr.IndexOf("<Object>") != -1)
            {
                return formatStr.Replace("<Object>", objName);
            }
            else
            {
                throw new Artech.Packages.Patterns.PatternApplicationException(String.Format("The format string defined in the configuration file for type {0} is invalid (does not contain \"<Object>\").", key));
            }
        }

        private static String SelectionPanelName(XmlNode selectionNode, String objName, ObjType type)
        {
            // A null selection node gives "" without building a name. A node without a wcname
            // attribute passes "" as the explicit name, so PanelName builds one from the
            // convention.
            if (selectionNode != null)
            {
                return PanelName(AttributeValue(selectionNode, "wcname"), objName, type);
            }
            return "";
        }

        public static QualifiedName PXToolsQualifiedName(string objectName)
        {
            // Always builds a name with an empty module.
            return new QualifiedName("", objectName);
        }

        public static QualifiedName KBQualifiedName(string objectQualifiedName)
        {
            string module = "", objectName = "";
            // Splits on dots. "Sales.Customer" gives module "Sales" and name "Customer", and a
            // name without a dot gets an empty module. With three or more segments only the first
            // two are used: "A.B.C" gives module "A" and name "B".
            if (objectQualifiedName.Split('.').Length > 1)
            {
                module = objectQualifiedName.Split('.')[0];
                objectName = objectQualifiedName.Split('.')[1];
            }
            else
            {
                objectName = objectQualifiedName;
            }
            return new QualifiedName(module, objectName);
        }

        public static QualifiedName KBQualifiedName(Module module, string objectName)
        {
            // A null module and the root module both become an empty module name through
            // ModuleNameParsed.
            return new QualifiedName(ModuleNameParsed(module), objectName);
        }

        public static QualifiedName KBQualifiedName(string moduleName, string objectName)
        {
            return new QualifiedName(ModuleNameParsed(moduleName), objectName);
        }

        public static string ModuleNameToString(string moduleName, string objectName)
        {
            // The module is put in front only when it is not the root module and not empty:
            // ("Sales", "Customer") gives "Sales.Customer", and ("Root Module", "Customer") or
            // ("", "Customer") gives "Customer".
            if (ModuleNameParsed(moduleName) != "")
            {
                return moduleName + '.' + objectName;
            }
            else
            {
                return objectName;
            }
        }

        private static string ModuleNameParsed(Module module)
        {
            if (module != null)
            {
                return ModuleNameParsed(module.Name);
            }
            else
            {
                return "";
            }
        }

        private static string ModuleNameParsed(string moduleName)
        {
            // The root module is recognized only by this exact, case-sensitive name; any other
            // text is kept as a real module name.
            if (moduleName == "Root Module")
            {
                return "";
            }
            else
            {
                return moduleName;
            }
        }
        #region Links

        /// <summary>
        /// Given an attribute node, construct the proper link to that attribute.
        /// Asumes the link will be applied in an attribute class constructor.
        /// </summary>
        /// <param name="attri"></param>
        /// <returns></returns>
        public static String LinkInAttri(XmlNode attri, KBModel kbModel)
        {
            return LinkInAttri(attri, false, kbModel);
        }

        public static String LinkInAttri(XmlNode attri, bool trnAsBC, KBModel kbModel)
        {
            Link link = new Link(attri, kbModel);
            String attriName = "";
            // The link target depends on the node kind. A label with nameData links "lbd" plus
            // nameData, and other labels link "lbl" plus their name. In business-component mode an
            // attribute links its grid variable, "&" plus the name plus "Grid". Anything else
            // links its own name. Link then renders the statement for that control name.
            if (attri.Name == "label")
            {
                if (AttributeValue(attri, "nameData") != String.Empty)
                {
                    attriName = "lbd" + AttributeValue(attri, "nameData");
                }
                else
                {
                    attriName = "lbl" + NodeName(attri);
                }
            }
            else if (trnAsBC && attri.Name == "attribute")
            {
                attriName = "&" + NodeName(attri) + "Grid";
            }
            else
            {
                attriName = NodeName(attri);
            }
            return link.LinkString(attriName);
        }

        /// <summary>
        /// Given an attribute node, construct the proper link to that attribute.
        /// Asumes the link will be applied in an attribute class constructor.
        /// </summary>
        /// <param name="attri"></param>
        /// <returns></returns>
        public static String ClickInAttri(XmlNode attri, KBModel kbModel)
        {
            return ClickInAttri(attri, false, kbModel);
        }

        public static String ClickInAttri(XmlNode attri, bool trnAsBC, KBModel kbModel)
        {
            Link link = new Link(attri, kbModel);
            String attriName = NodeName(attri);
            // Unlike LinkInAttri, a label here always uses "lbl" plus its name and ignores
            // nameData. The two checks are separate ifs, but both cannot apply because the node
            // name cannot be both "label" and "attribute".
            if (attri.Name == "label")
            {
                attriName = "lbl" + attriName;
            }
            if (trnAsBC && attri.Name == "attribute")
            {
                attriName = "&" + attriName + "Grid";
            }
            return link.ClickString(attriName);
        }

        /// <summary>
        /// Returns a call to a transaction. (mode is "TrnMode.Update" for instance)
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static String CallTransaction(XmlNode transaction, String mode)
        {
            // A null transaction yields "" here instead of reaching TransactionAndParameters,
            // which throws for null. Otherwise the statement is Call(...) with the transaction's
            // arguments followed by the Self object variable.
            if (transaction != null)
            {
                //Creo la sentencia, para llamar a la transacción, ej:
                //Call(Transaction("Motor"), TrnMode.Update, Self)
                return "Call(" + TransactionAndParameters(transaction, mode) + " ," + Variables.ObjectVar("Self") + ")";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Assign in a control a link to a genexus object (with optional parameters).
        /// </summary>
        /// <param name="control">Web control</param>
        /// <param name="linkString">Parameters of the link</param>
        /// <param name="gxObject">Genexus Object to link</param>
        /// <param name="parameters">Parameters in addition to Self</param>
        public static String LinkInControl(string control, string linkString)
        {
                //El segundo parámetro siempre tendrá que ser el Self
                linkString += " ," + Variables.ObjectVar("Self");
                // The Self object variable always goes last: ("ctl", "WPx, &Id") gives ctl.Link =
                // Link(WPx, &Id , followed by that variable and the closing parenthesis.
                return control + ".Link = Link(" + linkString + ")";
        }

        public static String LinkInControl(string control, string gxObject, string parameters,
            string target, bool isExternal, KBModel kbModel)
        {
            // Width and height are passed as empty strings; the main overload writes them as the
            // literal null in the generated script.
            return LinkInControl(control, gxObject, parameters, target, isExternal, "", "", kbModel);
        }

        public static String LinkInControl(string control, string gxObject, string parameters,
            string target, bool isExternal, string width, string height, KBModel kbModel)
        {
            // includeWindowType defaults to true. The "<default>" popup behaviour is a sentinel
            // that makes the main overload leave out the popup-behaviour argument altogether.
            return LinkInControl(control, gxObject, parameters, target, isExternal, true, width, height, "<default>", kbModel);
        }
        
        public static String LinkInControl(string control, string gxObject, string parameters,
            string target, bool isExternal, string width, string height, string popupBehaviour, KBModel kbModel)
        {
            return LinkInControl(control, gxObject, parameters, target, isExternal, true, width, height, popupBehaviour, kbModel);
        }

        public static String LinkInControl(string control, string gxObject, string parameters,
            string target, bool isExternal, bool includeWindowType, string width, string height, KBModel kbModel)
        {
            return LinkInControl(control, gxObject, parameters, target, isExternal, includeWindowType, width, height, "<default>", kbModel);
        }

        public static String LinkInControl(string control, string gxObject, string parameters,
            string target, bool isExternal, bool includeWindowType, string width, string height, string popupBehaviour, KBModel kbModel)
        {
            string gxLink;
            // GXLink builds the bare link expression first. The rest of the method decides whether
            // to assign it directly (target "Self") or to wrap it in a javascript: Link(...)
            // string.
            gxLink = GXLink(gxObject, parameters, target, isExternal, includeWindowType, kbModel);
            string lTarget;
            string gxStringLink;
            gxStringLink = "";
            // Each target picks two things: the window variable passed to the script and the
            // target keyword. "New" gives keyword "external" with no window for external links,
            // and "blank" with the Popup variable otherwise. "Top" and "Parent" pass their
            // lowercase names with no window. Any other non-empty target, "Modal" included, is
            // passed as written with the Embedded variable. An empty target keeps an empty keyword
            // and the Self variable.
            if (target == "New")
            {
                if (isExternal)
                {
                    lTarget = "";
                    gxStringLink = "external";
                }
                else
                {
                    lTarget = Variables.ObjectVar("Popup");
                    gxStringLink = "blank";
                }
            }
            else if (target == "Self")
            {
                lTarget = Variables.ObjectVar("Self");
                gxStringLink = target.ToLower();
            }
            else if (target == "Top" || target == "Parent")
            {
                lTarget = "";
                gxStringLink = target.ToLower();
            }
            else if (target != string.Empty)
            {
                lTarget = Variables.ObjectVar("Embedded");
                gxStringLink = target;
            }
            else
            {
                lTarget = Variables.ObjectVar("Self");
                gxStringLink = target;
            }
            string sLink;
            sLink = gxLink;
            // Only "Self" assigns the GXLink expression unchanged. Every other target, including
            // an empty one, gets the javascript: string form.
            if (target != "Self")
            {
            	// The window variable is spliced into the generated string literal with quote-plus
            	// and plus-quote delimiters, so the generated code evaluates it. With no window
            	// variable the delimiters are dropped as well, leaving an empty argument between
            	// the single quotes.
            	string targetDeclarationIni = "\" + ";
            	string targetDeclarationFin = " + \"";
            	if(lTarget == string.Empty)
            	{
            		targetDeclarationIni = "";
            		targetDeclarationFin = "";
            	}
            	if (width == string.Empty)
            	{
            		width = "null";
            	}
            	if (height == string.Empty)
            	{
            		height = "null";
            	}
            	string popupBehaviourDeclaration = "";
            	if (popupBehaviour != "<default>")
            	{
            		popupBehaviourDeclaration = ", \"" + popupBehaviour + "\"";
            	}
                // For target "New", not external, width 600 and no height, the value is
                // "javascript: Link('" + <link> + "','blank','" + <Popup variable> + "',600,null);
                // ", with the popup behaviour added before the closing parenthesis only when it is
                // not "<default>".
                sLink = "\"javascript: Link('\" + " + gxLink + " + \"','" + 
                	gxStringLink + "','" + 
                	targetDeclarationIni + lTarget + targetDeclarationFin + "'," + 
                	width + "," + 
                	height +
                	popupBehaviourDeclaration + "); \"";
            }
            return string.Format("{0}.Link = {1}", control, sLink);
        }

        private static string GXLink(string gxObject, string parameters,
            string target, bool isExternal, KBModel kbModel)
        {
            return GXLink(gxObject, parameters, target, isExternal, true, kbModel);
        }

        public static String GXLink(string gxObject, string parameters,
            string target, bool isExternal, bool includeWindowType, KBModel kbModel)
        {
            string gxLink;
            gxLink = "";
            int separatorIndex;
            // A comma after the first character means gxObject carries its own arguments.
            // "WPx,&A,&B" splits into object "WPx" and parameters "&A,&B", and the parameters
            // argument is then discarded. A comma at position 0 is not treated as a separator.
            if (gxObject.IndexOf(",") > 0)
            {
                separatorIndex = gxObject.IndexOf(",");
                parameters = gxObject.Substring(separatorIndex + 1);
                gxObject = gxObject.Substring(0, separatorIndex);
            }
            string lParameter;
            lParameter = "";
            // lParameter is the separator placed before the window-type argument. It is needed
            // only when some parameters already exist, so a call without parameters gets just the
            // window argument.
            if (parameters != string.Empty)
            {
                lParameter = " ,";
            }
            // The window-type argument is added only for internal links and never for the object
            // name compared here. Modal adds the Modal variable, Top and Parent add an empty
            // string literal, other non-empty targets add the Embedded variable, and Self or an
            // empty target adds the Self variable.
            if (gxObject.ToLower() != "hpexe_close" && !isExternal)
            {
                if (includeWindowType)
                {
                    parameters += lParameter;
                    if (target == "New")
                    {
                        parameters += Variables.ObjectVar("Popup");
                    }
                    else if (target == "Modal")
                    {
                        parameters += Variables.ObjectVar("Modal");
                    }
                    else if (target == "Self")
                    {
                        parameters += Variables.ObjectVar("Self");
                    }
                    else if (target == "Top" || target == "Parent")
                    {
                        parameters += "\"\"";
                    }
                    else if (target != string.Empty)
                    {
                        parameters += Variables.ObjectVar("Embedded");
                    }
                    else
                    {
                        parameters += Variables.ObjectVar("Self");
                    }
                }
            }
            bool isScript;
            isScript = true;
            bool isLiteral;
            isLiteral = false;
            // A plain name (no quote, ampersand or Att: prefix, no comma or question mark, not
            // external) that resolves to a KB object becomes a method-style call, such as
            // Customer.Link(&Id ,<window variable>). Setting isScript to false skips the generic
            // Link(...) form below.
            if (!gxObject.StartsWith("\"") && !gxObject.StartsWith("'") && !gxObject.StartsWith("&") && !gxObject.StartsWith("Att:") && gxObject.IndexOf(",") == -1 && gxObject.IndexOf("?") == -1 && !isExternal)
            {
                if (IsKBObject(gxObject, kbModel))
                {
                    gxLink = string.Format("{0}.Link({1})", gxObject, parameters);
                    isScript = false;
                }
            }
            else if (!IsKBObject(gxObject, kbModel) && !gxObject.StartsWith("&") && !gxObject.StartsWith("Att:"))
            {
                isLiteral = true;
            }
            // Generic form. With parameters the object goes in as written, even when it is a
            // literal, as in Link(&Url ,&Id). With no parameters a literal is put in double
            // quotes, and a variable or an unresolved plain name is left bare, as in Link(&Url).
            if (isScript)
            {
                if (parameters != string.Empty)
                {
                    gxLink = string.Format("Link({0} ,{1})", gxObject, parameters);
                }
                else if (isLiteral)
                {
                    gxLink = string.Format("Link(\"{0}\")", gxObject);
                }
                else
                {
                    gxLink = string.Format("Link({0})", gxObject);
                }
            }
            return gxLink;
        }

        public static String LinkCommand(string gxObject, string parameters, string target,
            bool isExternal, KBModel kbModel)
        {
            return LinkCommand(gxObject, parameters, target, isExternal, "", "", kbModel);
        }

        public static String LinkCommand(string gxObject, string parameters, string target,
            bool isExternal, string width, string height, KBModel kbModel)
        {
            // The script variable defaults to &RunScripts, except for Modal. There an empty
            // assignTo drops the assignment and the closing RunScript and Refresh lines, because
            // the Modal block opens its own window. Script tags are off in all these shortcut
            // overloads.
            return LinkCommand(target == "Modal" ? "" : "&RunScripts" ,gxObject, parameters, target,
                false, isExternal, true, width, height, "<default>", kbModel);
        }

        public static String LinkCommand(string gxObject, string parameters, string target,
            bool isExternal, string width, string height, string popupBehaviour, KBModel kbModel)
        {
            return LinkCommand(target == "Modal" ? "" : "&RunScripts", gxObject, parameters, target,
                false, isExternal, true, width, height, popupBehaviour, kbModel);
        }

        public static String LinkCommand(string gxObject, string parameters, string target,
            bool isExternal, bool includeWindowType, string width, string height, KBModel kbModel)
        {
            return LinkCommand(target == "Modal" ? "" : "&RunScripts", gxObject, parameters, target,
                false, isExternal, includeWindowType, width, height, "<default>", kbModel);
        }

        public static String LinkCommand(string gxObject, string parameters, string target,
            bool isExternal, bool includeWindowType, string width, string height, string popupBehaviour, KBModel kbModel)
        {
            return LinkCommand(target == "Modal" ? "" : "&RunScripts", gxObject, parameters, target,
                false, isExternal, includeWindowType, width, height, popupBehaviour, kbModel);
        }

        public static String LinkCommand(string assignTo, string gxObject, string parameters, string target,
            bool includeScriptTags, bool isExternal, string width, string height, KBModel kbModel)
        {
            // Forwards with includeWindowType true.
            return LinkCommand(assignTo, gxObject, parameters, target, includeScriptTags, isExternal, true, width, height, kbModel);
        }

        public static String LinkCommand(string assignTo, string gxObject, string parameters, string target,
            bool includeScriptTags, bool isExternal, bool includeWindowType, string width, string height, KBModel kbModel)
        {
            // Forwards with the "<default>" popup behaviour, which leaves the argument out of the
            // generated script.
            return LinkCommand(assignTo, gxObject, parameters, target, includeScriptTags, isExternal, includeWindowType, width, height, "<default>", kbModel);
        }

        public static String LinkCommand(string assignTo, string gxObject, string parameters, string target,
            bool includeScriptTags, bool isExternal, bool includeWindowType, string width, string height, string popupBehaviour, KBModel kbModel)
        {
            string cmmd;
            cmmd = "";
            string gxLink;
            // The result is GeneXus event code built line by line, each line ending in CRLF. The
            // GXLink expression is reused by every target branch below.
            gxLink = GXLink(gxObject, parameters, target, isExternal, includeWindowType, kbModel);
            string gxVarTarget;
            gxVarTarget = "";
            string gxStringLink;
            gxStringLink = "";
            string modalLink;
            modalLink = "";
            // Modal builds a block that sets &Window.Url to the link, then Width and Height only
            // when they are given, then calls &Window.Open(). This block later replaces the script
            // string, and no &Link line is written for it.
            if (target == "Modal")
            {
                modalLink = "&Window.Url = " + gxLink + "\r\n";
                if (width != string.Empty)
                {
                    modalLink = modalLink + "&Window.Width = " + width + "\r\n";
                }
                if (height != string.Empty)
                {
                    modalLink = modalLink + "&Window.Height = " + height + "\r\n";
                }
                modalLink = modalLink + "&Window.Open()" + "\r\n";
            }
            else if (target == "New")
            {
                if (isExternal)
                {
                    gxVarTarget = "";
                    gxStringLink = "external";
                }
                else
                {
                    gxVarTarget = Variables.ObjectVar("Popup");
                    gxStringLink = "blank";
                }
            }
            else if (target == "Self")
            {
                // Self clears assignTo and script tags, so the whole result is the link expression
                // on one line, with no &Link, RunScript or Refresh lines.
                assignTo = "";
                includeScriptTags = false;
                if (isExternal)
                {
                    gxVarTarget = "";
                }
                else
                {
                    gxVarTarget = Variables.ObjectVar("Self");
                }
                gxStringLink = target.ToLower();
            }
            else if (target == "Top" || target == "Parent")
            {
                gxVarTarget = "";
                gxStringLink = target.ToLower();
            }
            else if (target != string.Empty)
            {
                // As in LinkInControl, a named target other than New, Self, Top or Parent passes
                // its own name as the keyword, with the Embedded variable for internal links and
                // no window for external ones.
                if (isExternal)
                {
                    gxVarTarget = "";
                }
                else
                {
                    gxVarTarget = Variables.ObjectVar("Embedded");
                }
                gxStringLink = target;
            }
            else
            {
                if (isExternal)
                {
                    gxVarTarget = "";
                }
                else
                {
                    gxVarTarget = Variables.ObjectVar("Self");
                }
                gxStringLink = target;
            }
            string resultAssign;
            resultAssign = "";
            // With a target variable and no script tags the operator is "+=", so the command adds
            // to what is already in the variable. With script tags it is "=", because the opening
            // tag starts a new value.
            if (assignTo != string.Empty)
            {
                resultAssign = assignTo + " " + (!includeScriptTags ? "+" : "") + "= ";
            }
            else
            {
                includeScriptTags = false;
            }
            // Every target except Self and Modal first stores the link in &Link, and the script
            // string refers to &Link instead of repeating the expression.
            if (target != "Self" && target != "Modal")
            {
                cmmd += "&Link = " + gxLink + "\r\n";
            }
            cmmd = cmmd + resultAssign;
            int indent;
            indent = 0;
            // The opening script tag is written as a quoted literal joined with NewLine(). indent,
            // the target variable's length plus six, is handed to Indent so the continuation lines
            // are pushed right by that many spaces.
            if (includeScriptTags)
            {
                cmmd += "'<script language=" + '"' + "JavaScript" + '"' + ">' + NewLine() +\r\n";
                indent = assignTo.Length + 6;
            }
            string getHREF;
            getHREF = gxLink;
            if (target == "Modal")
            {
                getHREF = "" + modalLink + "";
            }
            else if (target != "Self")
            {
            	string targetDeclarationIni = "' + ";
            	string targetDeclarationFin = " + '";
            	if(gxVarTarget == string.Empty)
            	{
            		targetDeclarationIni = "";
            		targetDeclarationFin = "";
            	}
            	if (width == string.Empty)
            	{
            		width = "null";
            	}
            	if (height == string.Empty)
            	{
            		height = "null";
            	}
            	string popupBehaviourDeclaration = "";
            	if (popupBehaviour != "<default>")
            	{
            		popupBehaviourDeclaration = ", \"" + popupBehaviour + "\"";
            	}
                // For target "New", internal, with no size, the line is 'Link("' + &Link +
                // '","blank","' + <Popup variable> + '",null,null);'. The window variable is
                // evaluated through the ' + and + ' delimiters, or left out together with them
                // when there is none.
                getHREF = "'Link(\"' + &Link + '\",\"" + gxStringLink + "\",\"" + targetDeclarationIni + gxVarTarget + 
                	targetDeclarationFin + "\"," + width + "," + height + popupBehaviourDeclaration + ");'";
            }
            if (includeScriptTags)
            {
                cmmd += Indent(getHREF, 0, indent) + " + NewLine() + \r\n";
                cmmd += Indent("'</script>' + NewLine()" + "\r\n", 0, indent);
            }
            else
            {
                cmmd = cmmd + getHREF + "\r\n";
            }
            // With the default &RunScripts, a "New" link yields: &Link = <link>, then &RunScripts
            // += <script string>, then &RunScript = &RunScripts, then Refresh, each on its own
            // line.
            if (assignTo != string.Empty)
            {
                     cmmd = cmmd + "&RunScript = " + assignTo + "\r\nRefresh\r\n";
            }
            return cmmd;
        }
        #endregion

        public static String Indent(String source, int tabs, int spaces)
        {
            // Prefixes the first line, and every line after a CRLF, with the tabs and then the
            // spaces. Lines that would hold only the prefix are reset to empty, and a prefix left
            // after a final CRLF is trimmed. ("a\r\nb\r\n", 0, 2) gives "  a\r\n  b\r\n".
            string indent;
            string result;
            indent = "";
            result = "";
            for (int i = 1; i <= tabs; i++)
            {
                indent += "\t";
            }
            for (int i = 1; i <= spaces; i++)
            {
                indent += " ";
            }
            result = indent + source.Replace("\r\n", "\r\n" + indent);
            result = result.Replace("\r\n" + indent + "\r\n", "\r\n\r\n");
            // result always starts with the prefix, so it is never shorter than indent and this
            // Substring is within range. With no tabs and no spaces the check compares two empty
            // strings and removes nothing.
            if (result.Substring(result.Length - indent.Length) == indent)
            {
                result = result.Substring(0, result.Length - indent.Length);
            }
            return result;
        }

        #region Call Sentences
        /// <summary>
        /// Given the transaction node, construct the invocation string, assuming Self is (or will be) a transaction.
        /// </summary>
        /// <param name="transaction">Transaction node.</param>
        /// <returns></returns>
        /// <example>Transaction("Country") , Items.Mode , Items.Country_Key </example>
        /// <exception cref="Artech.Packages.Patterns.PatternApplicationException">
        /// If the transaction node is null
        /// </exception>
        public static String TransactionAndParameters(XmlNode transaction, String mode)
        {
            // Forwards with no parameter list, so no parameter gets an & prefix from mapping.
            return TransactionAndParameters(transaction, mode, null);
        }

        /// <summary>
        /// Given the transaction node, construct the invocation string, assuming Self is (or will be) a transaction.
        /// </summary>
        /// <param name="transaction">Transaction node.</param>
        /// <returns></returns>
        /// <example>Transaction("Country") , Items.Mode , Items.Country_Key </example>
        /// <exception cref="Artech.Packages.Patterns.PatternApplicationException">
        /// If the transaction node is null
        /// </exception>
        public static String TransactionAndParameters(XmlNode transaction, String mode, ParameterList parameterList)
        {
            string ret;
            ret = "";
            if (transaction != null)
            { //Creo la sentencia, para llamar a la transacción, ej:
                //Transaction("Motor") , TrnMode.Update , Self
                ret = NodeName(transaction);
                ArrayList mappedParameters;
                mappedParameters = XmlFix.GetAttributeMappedParameters(parameterList);
                string parameterName;
                foreach (XmlNode node in transaction.SelectNodes("parameters/parameter"))
                {
                    parameterName = NodeName(node);
                    // The &Mode parameter, matched case-insensitively, is replaced by the mode
                    // passed in, such as "TrnMode.Update".
                    if (parameterName.ToLower() == "&mode")
                    {
                        parameterName = mode;
                    }
                    else if (IsInsert(mode) && AttributeValue(node, "null").ToLower() != "false")
                    {
                        parameterName = string.Format("nullvalue({0})", parameterName);
                    }
                    else if (parameterList != null && !parameterList.IsPromptParameters)
                    {
                        if (mappedParameters.Contains(parameterName.ToUpper()))
                        {
                            parameterName = "&" + parameterName;
                        }
                        else if (IsInsert(mode))
                        {
                            for (int i = 0; i < parameterList.Count; i++)
                            {
                                // Duplicate list entries cannot add a second &: after the first
                                // match the name starts with &, so it no longer equals any
                                // stripped variable name.
                                if (IsVariable(parameterList[i]) && parameterList[i].Substring(1) == parameterName)
                                {
                                    parameterName = "&" + parameterName;
                                }
                            }
                        }
                    }
                    ret += ", " + parameterName;
                }
            }
            else
            {
                throw new Artech.Packages.Patterns.PatternApplicationException("Modes node is defined and no Transaction is asociated.");
            }
            return ret;
        }

        /// <summary>
        /// Given the view node, construct the invocation string of the view with its parameters.
        /// </summary>
        /// <param name="viewNode">View node.</param>
        /// <returns></returns>
        public static String ViewAndParameters(XmlNode viewNode, ParameterList parameterList)
        {
            string ret;
            ret = "";
            // The view is named through ViewName from the name of the view node's parent. Unlike
            // TransactionAndParameters there is no mode or insert handling: mapped parameters get
            // & and all others are passed bare.
            ret = ViewName(NodeName(viewNode.ParentNode));
            ArrayList mappedParameters;
            mappedParameters = XmlFix.GetAttributeMappedParameters(parameterList);
            string parameterName;
            foreach (XmlNode node in viewNode.SelectNodes("parameters/parameter"))
            {
                parameterName = NodeName(node);
                if (mappedParameters.Contains(parameterName.ToUpper()))
                {
                    parameterName = "&" + parameterName;
                }
                ret += ", " + parameterName;
            }
            return ret;
        }

        /// <summary>
        /// Returns True if the mode is any of the Insert modes.
        /// </summary>
        /// <returns></returns>
        private static Boolean IsInsert(String mode)
        {
            // The quoted form must match with its double quotes included: the mode string has to
            // be exactly "INS" with the surrounding quote characters.
            return mode == "\"INS\"" || mode == "TrnMode.Insert";
        }

        public static String SetMode(String aName)
        {
            // Case-insensitive, so "Update" and "UPDATE" both give TrnMode.Update. Unknown names
            // give "", which IsInsert treats as not inserting.
            aName = aName.ToLower();
            if (aName == "insert")
            {
                return "TrnMode.Insert";
            }
            else if (aName == "update")
            {
                return "TrnMode.Update";
            }
            else if (aName == "delete")
            {
                return "TrnMode.Delete";
            }
            else if (aName == "display")
            {
                return "TrnMode.Display";
            }
            else
            {
                return String.Empty;
            }
        }

        public static String SelectionCallSentence(XmlNode selectionNode, String objName, String type)
        {
            // Maps the type name exactly as the string overload of PanelName does, including the
            // WebPanel fallback for unknown names.
            ObjType t = ObjType.WebPanel;
            switch (type.ToLower())
            {
                case "query":
                    t = ObjType.Query;
                    break;
                case "work with":
                    t = ObjType.WorkWithMain;
                    break;
                case "component":
                    t = ObjType.Component;
                    break;
                case "popup":
                    t = ObjType.Popup;
                    break;
                case "prompt":
                    t = ObjType.Prompt;
                    break;
                case "list":
                    t = ObjType.List;
                    break;
                case "process":
                    t = ObjType.Process;
                    break;
                case "report":
                    t = ObjType.Report;
                    break;
                case "web panel":
                    t = ObjType.WebPanel;
                    break;
            }
            return SelectionCallSentence(selectionNode, objName, t);
        }
        public static String SelectionCallSentence(XmlNode selectionNode, String objName, ObjType type)
        {
            if (selectionNode != null)
            {
                // The result is the panel name, then its parameters, then the Self object
                // variable. With parameters A and &B this gives "<panel>, A, &B, <Self variable>".
                // With no parameters the separator is dropped, so only one comma comes before
                // Self. A null node gives "".
                String selectionPanelName = SelectionPanelName(selectionNode, objName, type);
                String parameters = CommaList(selectionNode, "parameters/parameter", "");
                string separator;
                separator = ", ";
                if (parameters == "")
                {
                    separator = "";
                }
                return selectionPanelName + separator + parameters + ", " + Variables.ObjectVar("Self");
            }
            else
            {
                return "";
            }
        }

        #endregion

        #region Common Properties

        /// <summary>
        /// Convert new link components to, object declaration and parameters list.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="gxObject"></param>
        /// <param name="externalObject"></param>
        /// <param name="subroutine"></param>
        /// <param name="events"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static String LinkString(string callType, string gxObject, string externalObject,
            string subroutine, string events, string parameters)
        {
            return LinkString(callType, gxObject, externalObject, subroutine, events, parameters, null);
        }

        /// <summary>
        /// Convert new link components to, object declaration and parameters list.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="gxObject"></param>
        /// <param name="externalObject"></param>
        /// <param name="subroutine"></param>
        /// <param name="events"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static String LinkString(string callType, string gxObject, string externalObject,
            string subroutine, string events, string parameters, KBModel model)
        {
            string result;
            result = "";
            // The call target is picked by call type. Link, Call, Submit and Client Text Print use
            // gxObject, and External Link uses externalObject, both through GxObjectToLower.
            // Subroutine and Event pass their text unchanged, and any other call type yields "".
            if (callType == "Link" || callType == "Call" || callType == "Submit" || callType == "Client Text Print")
            {
                result = GxObjectToLower(gxObject, model);
            }
            else if (callType == "External Link")
            {
                result = GxObjectToLower(externalObject, model);
            }
            else if (callType == "Subroutine")
            {
                result = subroutine;
            }
            else if (callType == "Event")
            {
                result = events;
            }
            // Arguments are added only for Link, Call, Submit and External Link, and only when a
            // target was found. Submit first inserts an empty string argument: Submit to
            // "wpcustomer" with "&Id" gives wpcustomer, "",&Id. Client Text Print never gets
            // parameters.
            if (callType == "Link" || callType == "Call" || callType == "Submit" || callType == "External Link")
            {
                if (result != "")
                {
                    if (callType == "Submit")
                    {
                        result += ", \"\"";
                    }
                    if (parameters != string.Empty)
                    {
                        result = result + "," + parameters;
                    }
                }
            }
            return result;
        }

        public static String GxObjectToLower(string gxOri)
        {
            // Without a model, names are only lowercased and are never quoted as literals.
            return GxObjectToLower(gxOri, null);
        }

        public static String GxObjectToLower(string gxOri, KBModel model)
        {
            string result;
            result = gxOri;
            // Values that start with a quote are kept as written. Other values are lowercased, and
            // when a model is given and the lowercased name is not a KB object, the name is
            // wrapped in double quotes as a literal. The KB lookup uses the lowercased name.
            if (!result.StartsWith("\"")
                            && !result.StartsWith("'"))
            {
                result = result.ToLower();
                if (model != null && result != string.Empty && !IsKBObject(result, model))
                {
                    result = "\"" + result + "\"";
                }
            }
            return result;
        }

        public static String AttributeNewLine()
        {
            // CR and LF written as XML character references, the same form Escape uses for line
            // breaks, so the text can sit inside an attribute value.
            return "&#xD;&#xA;";
        }

        public static String CommaList(this XmlNode fatherNode, string xPath, String preFix)
        {
            // Extension method. It joins the name attribute of each node matched by xPath with ",
            // ", putting preFix in front of each. A node with an empty or missing name adds a pair
            // of double quotes, so the argument's position is kept, and preFix goes in front of
            // them too. A null parent gives "".
            String list = "";
            if (fatherNode != null)
            {
                String separator = "";
                String name = "";

                foreach (XmlNode node in fatherNode.SelectNodes(xPath))
                {
                    name = NodeName(node);
                    if (name == "")
                    {
                        name = "\"\"";
                    }
                    list += separator + preFix + name;
                    // The separator is empty only before the first item, so names A and C give "A,
                    // C" with no leading comma.
                    if (separator == "")
                    {
                        separator = ", ";
                    }
                }
            }
            return list;
        }
        #endregion

        #region Xml Common Methods
        public static Boolean HasParentNode(XmlNode node, String parentNode)
        {
            // The walk starts at the node itself, so a node whose own name is parentNode matches.
            // It stops before an "instance" element, so "instance" is never matched, and a null
            // node gives false.
            for (XmlNode temp = node; (temp != null) && (temp.Name != "instance"); temp = temp.ParentNode)
            {
                if (temp.Name == parentNode)
                {
                    return true;
                }
            }
            return false;
        }
		
		public static Boolean HasParentInstanceElement(PatternInstanceElement element, String parentElement)
        {
            // Same walk over PatternInstanceElement parents: it starts at the element itself and
            // stops at the instance root.
            for (PatternInstanceElement temp = element; (temp != null) && (temp.Name != "instance"); temp = temp.Parent)
            {
                if (temp.Name == parentElement)
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean IsInTabNode(XmlNode node)
        {
            // Any tab ancestor counts first, so a tab inside a transaction still counts. A section
            // counts only when there is no transaction ancestor.
            if (HasParentNode(node, "tab"))
            {
                return true;
            }
            else if (HasParentNode(node, "section"))
            {
                if (!HasParentNode(node, "transaction"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public static XmlNode ParentNode(XmlNode node, String parentNode)
        {
            XmlNode temp;
            temp = node;
            // Returns the nearest node named parentNode, starting with node itself, below the
            // instance root.
            while (temp != null && temp.Name != "instance")
            {
                if (temp.Name == parentNode)
                {
                    return temp;
                }
                temp = temp.ParentNode;
            }
            // When the walk stops at the instance element, that element is compared too, so a
            // request for "instance" returns the root itself.
            if (temp.Name == parentNode)
            {
                return temp;
            }
            return null;
        }
		
		public static PatternInstanceElement ParentInstanceElement(PatternInstanceElement element, String parentElement)
        {
            PatternInstanceElement temp;
            temp = element;
            // Same search as ParentNode over PatternInstanceElement parents, including the check
            // on the instance element after the loop.
            while (temp != null && temp.Name != "instance")
            {
                if (temp.Name == parentElement)
                {
                    return temp;
                }
                temp = temp.Parent;
            }
            if (temp.Name == parentElement)
            {
                return temp;
            }
            return null;
        }

        public static PatternInstanceElement ParentInstanceElement(PatternInstanceElement element, IEnumerable<string> parentElements)
        {
            PatternInstanceElement temp;
            temp = element;
            // Returns the nearest element whose name is any of parentElements. The order of the
            // names does not change the result, since each element has one name; only how close
            // the match is matters.
            while (temp != null && temp.Name != "instance")
            {
                foreach (string parentElement in parentElements)
                {
                    if (temp.Name == parentElement)
                    {
                        return temp;
                    }
                }
                temp = temp.Parent;
            }
            foreach (string parentElement in parentElements)
            {
                if (temp.Name == parentElement)
                {
                    return temp;
                }
            }
            return null;
        }
        #endregion

        #region ArrayList

        public static Boolean HasNodeName(ArrayList nodes, String name)
        {
            // A linear scan comparing name attributes. The list must hold only XmlNode items,
            // because the typed foreach casts each entry.
            foreach (XmlNode node in nodes)
            {
                if (NodeName(node) == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Convert from XmlNodeList to ArrayList.
        /// </summary>
        /// <param name="xmlNodeList">XmlNodeList.</param>
        /// <returns>ArrayList</returns>
        public static ArrayList XmlNodeListToArrayList(XmlNodeList xmlNodeList)
        {
            ArrayList list;
            list = new ArrayList();
            // Copies the node references into a new list in enumeration order.
            foreach (XmlNode node in xmlNodeList)
            {
                list.Add(node);
            }
            return list;
        }

        public static int XmlNodeListPosition(XmlNode node, XmlNodeList nodeList)
        {
            int indexOf;
            indexOf = 0;
            // Returns the zero-based position found by reference identity, not by content, or -1
            // when the node is not in the list.
            foreach (XmlNode temp in nodeList)
            {
                if (temp == node)
                {
                    return indexOf;
                }
                indexOf++;
            }
            return -1;
        }
        #endregion

        #region XPath
        /// <summary>
        /// Find the XPath of a given node.
        /// </summary>
        /// <param name="node">Referenced Node</param>
        /// <returns></returns>
        public static String XmlNodeXPath(XmlNode node)
        {
            // The path is built from the node up to the document, with each step inserted at the
            // front. Elements get a 1-based position among same-named siblings and attributes an
            // /@name step, as in /root[1]/item[2]/@name. Other node types throw, and a node
            // outside a document reaches null and throws.
            StringBuilder builder = new StringBuilder();
            while (node != null)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Attribute:
                        builder.Insert(0, "/@" + node.Name);
                        node = ((XmlAttribute)node).OwnerElement;
                        break;
                    case XmlNodeType.Element:
                        int index = XmlNodeElementIndex((XmlElement)node);
                        builder.Insert(0, "/" + node.Name + "[" + index + "]");
                        node = node.ParentNode;
                        break;
                    case XmlNodeType.Document:
                        return builder.ToString();
                    default:
                        throw new ArgumentException("Only elements and attributes are supported");
                }
            }
            throw new ArgumentException("Node was not in a document");
        }

        // XmlElements inside a document start at index 1 (insane, huh?), so compute the index of node
        private static int XmlNodeElementIndex(XmlElement element)
        {
            XmlNode parentNode = element.ParentNode;
            //If the parent is the document, element is the root
            if (parentNode is XmlDocument)
            {
                return 1;
            }

            //If the parent is not the document, look for the element inside the parent.
            XmlElement parent = (XmlElement)parentNode;
            // Counts only sibling elements with the same name, as XPath positional predicates do.
            // Under <a><b/><c/><b/></a> the second b gets 2, because c is skipped.
            int index = 1;
            foreach (XmlNode child in parent.ChildNodes)
            {
                //Search only the elements.
                if (child is XmlElement && child.Name == element.Name)
                {
                    //If childrens are the same, return counter.
                    if (child == element)
                    {
                        return index;
                    }
                    //If childrens are not the same but are both elements, counter is increased.
                    index++;
                }
            }
            // We shouldn't get here since we're a child of this node...
            throw new ArgumentException("Couldn't find element within parent");
        }
        #endregion

        #region Utils
        public static Boolean IsNodeBasedOnDomainEnum(XmlNode node, KBModel model)
        {
            // Only nodes named "attribute" are looked up as KB attributes. Every other node,
            // labels included, is treated as a variable and read through its domain attribute.
            if (node.Name == "attribute")
            {
                return IsAttributeBasedOnDomainEnum(node, model);
            }
            else
            {
                return IsVariableBasedOnDomainEnum(node, model);
            }
        }

        public static Boolean IsAttributeBasedOnDomainEnum(XmlNode att, KBModel model)
        {
            // False when the attribute is not in the model or is not based on a domain.
            Artech.Genexus.Common.Objects.Attribute attrib = Artech.Genexus.Common.Objects.Attribute.Get(model, Global.NodeName(att));
            return (attrib != null && attrib.DomainBasedOn != null && attrib.DomainBasedOn.IsEnumerated);
        }

        public static Boolean IsVariableBasedOnDomainEnum(XmlNode var, KBModel model)
        {
            // Only the domain attribute is considered here. A variable declared through basedOn
            // returns false even if that attribute's domain is enumerated, and a domain name that
            // does not resolve also gives false.
            if (Global.AttributeValue(var, "domain") != String.Empty)
            {
                Artech.Genexus.Common.Objects.Domain domain = Artech.Genexus.Common.Objects.Domain.Get(model, Global.AttributeValue(var, "domain"));
                if (domain != null)
                {
                    return domain.IsEnumerated;
                }
            }
            return false;
        }

        public static Artech.Genexus.Common.Objects.Domain GetNodeDomain(XmlNode node, KBModel model)
        {
            // Same dispatch as IsNodeBasedOnDomainEnum: the node name "attribute" selects the KB
            // attribute lookup.
            if (node.Name == "attribute")
            {
                return GetAttributeDomain(node, model);
            }
            else
            {
                return GetVariableDomain(node, model);
            }
        }

        public static Artech.Genexus.Common.Objects.Domain GetAttributeDomain(XmlNode att, KBModel model)
        {
            Artech.Genexus.Common.Objects.Attribute attrib = Artech.Genexus.Common.Objects.Attribute.Get(model, Global.NodeName(att));
            // Returns null when the attribute is unknown or has no base domain.
            if (attrib != null && attrib.DomainBasedOn != null)
            {
                return attrib.DomainBasedOn;
            }
            return null;
        }

        public static Artech.Genexus.Common.Objects.Domain GetVariableDomain(XmlNode var, KBModel model)
        {
            // Returns null when the variable has no domain attribute or the domain is not in the
            // model. Unlike VariableNodeDataType, a missing domain is not an error here.
            if (Global.AttributeValue(var, "domain") != String.Empty)
            {
                Artech.Genexus.Common.Objects.Domain domain = Artech.Genexus.Common.Objects.Domain.Get(model, Global.AttributeValue(var, "domain"));
                if (domain != null)
                {
                    return domain;
                }
            }
            return null;
        }

        /// <summary>
        /// Find the XPath of a given node.
        /// </summary>
        /// <param name="node">Referenced Node</param>
        /// <returns></returns>
        public static String FindXPath(XmlNode node)
        {
            // The same walk as XmlNodeXPath, using FindElementIndex for the element positions;
            // both produce the same path for the same node.
            StringBuilder builder = new StringBuilder();
            while (node != null)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Attribute:
                        builder.Insert(0, "/@" + node.Name);
                        node = ((XmlAttribute)node).OwnerElement;
                        break;
                    case XmlNodeType.Element:
                        int index = FindElementIndex((XmlElement)node);
                        builder.Insert(0, "/" + node.Name + "[" + index + "]");
                        node = node.ParentNode;
                        break;
                    case XmlNodeType.Document:
                        return builder.ToString();
                    default:
                        throw new ArgumentException("Only elements and attributes are supported");
                }
            }
            throw new ArgumentException("Node was not in a document");
        }

        // XmlElements inside a document start at index 1 (insane, huh?), so compute the index of node
        private static int FindElementIndex(XmlElement element)
        {
            XmlNode parentNode = element.ParentNode;
            //If the parent is the document, element is the root
            if (parentNode is XmlDocument)
            {
                return 1;
            }

            //If the parent is not the document, look for the element inside the parent.
            XmlElement parent = (XmlElement)parentNode;
            // Counts only sibling elements with the same name, starting at 1, exactly as
            // XmlNodeElementIndex does.
            int index = 1;
            foreach (XmlNode child in parent.ChildNodes)
            {
                //Search only the elements.
                if (child is XmlElement && child.Name == element.Name)
                {
                    //If childrens are the same, return counter.
                    if (child == element)
                    {
                        return index;
                    }
                    //If childrens are not the same but are both elements, counter is increased.
                    index++;
                }
            }
            // We shouldn't get here since we're a child of this node...
            throw new ArgumentException("Couldn't find element within parent");
        }

        public static void DefineVariables(XmlNodeList variables, ObjectVariables vars)
        {
            //Definitions of variables
            foreach (XmlNode node in variables)
            {
                // Only names without a leading & are defined. Each one goes to
                // BasedOnVariableDefinition with no domain, so the variable is based on an
                // attribute of the same name.
                String name = NodeName(node);
                if (!name.StartsWith("&"))
                {
                    BasedOnVariableDefinition(name, "", vars);
                }
            }
        }

        public static void DefineContextVariables(ObjectVariables vars, Global.Platform platform)
        {
            // Does nothing when no configuration is loaded. Each configured entry has Name,
            // BasedOn and Type children. A leading & is removed from Name, Type is matched
            // case-insensitively as sdt, domain or attribute, and other types are skipped. The
            // name is passed twice, as both of the first two arguments.
            if (GlobalConfigGeneral.Config != null)
            {
                foreach (XmlNode node in GlobalConfigGeneral.Config.ContextVariables(platform))
                {
                    String name = node.SelectSingleNode("Name").InnerText;
                    if (IsVariable(name))
                    {
                        name = name.Substring(1);
                    }
                    String basedOn = node.SelectSingleNode("BasedOn").InnerText;
                    switch (node.SelectSingleNode("Type").InnerText.ToLower())
                    {
                        case "sdt":
                            {
                                vars.AddSDT(name, name, basedOn);
                                break;
                            }
                        case "domain":
                            {
                                vars.AddBasedOnDomain(name, name, basedOn);
                                break;
                            }
                        case "attribute":
                            {
                                vars.AddBasedOnAttribute(name, name, basedOn);
                                break;
                            }
                    }
                }
            }
        }

        public static ArrayList ContextVariableNames()
        {
            ArrayList ret = new ArrayList();
            // Reads the platform-independent list of context variables and returns their names
            // without the leading &, in configuration order.
            foreach (XmlNode node in GlobalConfigGeneral.Config.ContextVariables())
            {
                String name = node.SelectSingleNode("Name").InnerText;
                if (IsVariable(name))
                {
                    name = name.Substring(1);
                }
                ret.Add(name);
            }
            return ret;
        }

        public static void BasedOnVariableDefinition(String varName, String domain, ObjectVariables vars)
        {
            // &Mode is never defined, and a leading & is removed from other names. With a domain,
            // the base argument is the domain name prefixed with an underscore, such as "_Amount";
            // without one it is the variable's own name.
            if (!IsModeVariable(varName))
            {
                if (IsVariable(varName))
                {
                    varName = varName.Substring(1);
                }
                String Domain = domain != "" ? '_' + domain : varName;
                vars.AddBasedOn(varName, varName, Domain);
            }
        }

        public static Boolean IsVariable(String varName)
        {
            // Looks only at the first character. The string must not be empty, since Substring(0,
            // 1) throws on an empty string.
            return varName.Substring(0, 1) == "&";
        }

        public static Boolean IsModeVariable(String varName)
        {
            // An exact, case-sensitive match, so "&mode" is not treated as the mode variable.
            return varName == "&Mode";
        }

        public static Boolean VariablesContains(IEnumerable<Variable> vars, Variable trnVar)
        {
            // Matches by name only, compared case-sensitively; types are not compared.
            foreach (Variable v in vars)
            {
                if (v.Name == trnVar.Name)
                {
                    return true;
                }
            }
            return false;
        }

        public static String SaveVariablesCode(ObjectVariables userVars, String objectName, KBModel model)
        {
            String sentences = "";
            // Emits GeneXus statements, each ending in CRLF, that store every user variable under
            // its name (without &) for objectName. The variable's type chooses the procedure and
            // the conversion.
            foreach (VariableDefinition var in userVars)
            {
                eDBType GXVarType = var.ReturnType(model);
                Boolean isEnumerated = var.IsEnumerated(model);
                String variableName = var.Name.StartsWith("&") ? var.Name.Substring(1) : var.Name;
                // For scalars, SDT or collection values go as XML through PPEXE_AcSUV02.
                // Enumerated, numeric, date, datetime and boolean values go as ToString() through
                // PPEXE_AcSUV01. Character values go directly through PPEXE_AcSUV01, and
                // longvarchar or varchar directly through PPEXE_AcSUV02. Any other type emits
                // nothing. The enumerated check comes first, so an enumerated character domain
                // also goes through ToString().
                if (var.DimensionRows == 0)
                {
                    if (GXVarType == eDBType.GX_SDT || var.Collection)
                    {
                        sentences += "PPEXE_AcSUV02.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + ".ToXml())\r\n";
                    }
                    else if (isEnumerated || GXVarType == eDBType.NUMERIC ||
                        GXVarType == eDBType.DATE ||
                        GXVarType == eDBType.DATETIME ||
                        GXVarType == eDBType.BOOLEAN)
                    {
                        sentences += "PPEXE_AcSUV01.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + ".ToString())\r\n";
                    }
                    else if (GXVarType == eDBType.CHARACTER)
                    {
                        sentences += "PPEXE_AcSUV01.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + ")\r\n";
                    }
                    else if (GXVarType == eDBType.LONGVARCHAR || GXVarType == eDBType.VARCHAR)
                    {
                        sentences += "PPEXE_AcSUV02.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + ")\r\n";
                    }
                }
                else
                {
                    // Arrays are copied into the collection variable from index 1 to
                    // DimensionRows, stored as XML, and the collection is then reset. For &Codes
                    // with 3 rows: &CodesCollection = new(), a For loop from 1 To 3 adding
                    // &Codes(&ArrayIndex), the PPEXE_AcSUV02 call with &CodesCollection.ToXml(),
                    // and new() again. The generated code refers to &ArrayIndex and
                    // &CodesCollection.
                    sentences += "&" + variableName + "Collection = new()\r\n" +
                    "For &ArrayIndex = 1 To " + var.DimensionRows + "\r\n" +
                    "	&" + variableName + "Collection.Add(&" + variableName + "(&ArrayIndex))\r\n" +
                    "EndFor\r\n" +
                    "PPEXE_AcSUV02.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + "Collection.ToXml())\r\n" +
                    "&" + variableName + "Collection = new()\r\n";
                }
            }
            return sentences;
        }

        public static String RestoreVariablesCode(ObjectVariables userVars, String objectName, KBModel model)
        {
            String sentences = "";
            // The mirror of SaveVariablesCode. The same type tests pick PPEXE_DeSUV01 or
            // PPEXE_DeSUV02, called with Udp, and the inverse conversion: FromXML or FromString
            // through &SUVValStr, or direct assignment for character types. The two methods must
            // keep the same type-to-procedure pairing, or a value saved through one procedure is
            // read from the other.
            foreach (VariableDefinition var in userVars)
            {
                eDBType GXVarType = var.ReturnType(model);
                Boolean isEnumerated = var.IsEnumerated(model);
                String variableName = var.Name.StartsWith("&") ? var.Name.Substring(1) : var.Name;
                if (var.DimensionRows == 0)
                {
                    if (GXVarType == eDBType.GX_SDT || var.Collection)
                    {
                        sentences += "&SUVValStr = PPEXE_DeSUV02.Udp(" + objectName + " ,\"" + variableName + "\")\r\n" +
                            "&" + variableName + ".FromXML(&SUVValStr)\r\n";
                    }
                    else if (isEnumerated || GXVarType == eDBType.NUMERIC ||
                        GXVarType == eDBType.DATE ||
                        GXVarType == eDBType.DATETIME ||
                        GXVarType == eDBType.BOOLEAN)
                    {
                        sentences += "&SUVValStr = PPEXE_DeSUV01.Udp(" + objectName + " ,\"" + variableName + "\")\r\n" +
                            "&" + variableName + ".FromString(&SUVValStr)\r\n";
                    }
                    else if (GXVarType == eDBType.CHARACTER)
                    {
                        sentences += "&" + variableName + " = PPEXE_DeSUV01.Udp(" + objectName + " ,\"" + variableName + "\")\r\n";
                    }
                    else if (GXVarType == eDBType.LONGVARCHAR || GXVarType == eDBType.VARCHAR)
                    {
                        sentences += "&" + variableName + " = PPEXE_DeSUV02.Udp(" + objectName + " ,\"" + variableName + "\")\r\n";
                    }
                }
                else
                {
                    // Arrays are read back into the collection, the array is cleared with
                    // nullvalue, and elements are copied from 1 to the collection's Count, so
                    // positions beyond the stored items stay null. The collection is then stored
                    // again through PPEXE_AcSUV02.
                    sentences += "&SUVValStr = PPEXE_DeSUV02.Udp(" + objectName + " ,\"" + variableName + "\")\r\n" +
                    "&" + variableName + "Collection.FromXML(&SUVValStr)\r\n" +
                    "&" + variableName + "() = nullvalue(&" + variableName + ")\r\n" +
                    "For &ArrayIndex = 1 To &" + variableName + "Collection.Count\r\n" +
                    "	&" + variableName + "(&ArrayIndex) = &" + variableName + "Collection.Item(&ArrayIndex)\r\n" +
                    "EndFor\r\n" +
                    "PPEXE_AcSUV02.Call(" + objectName + " ,\"" + variableName + "\", &" + variableName + "Collection.ToXml())\r\n";
                }
            }
            return sentences;
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Returns an ArrayList with all the parameters.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static ArrayList SplitParams(String parameters)
        {
            // Splits on semicolons without trimming, so "a; b" gives "a" and " b", and an empty
            // string gives a list holding one empty entry.
            return new ArrayList(parameters.Split(';'));
        }
        #endregion

        #region Grid Properties
        public static int ParseHtmlFormat(string formatStr)
        {
            // Case-insensitive. The empty string and both default spellings map to Text (0), and
            // an unknown value throws instead of falling back.
            formatStr = formatStr.ToLower();
            if (formatStr == "" || formatStr == "default" || formatStr == "<default>")
            {
                return 0; // Text
            }
            else if (formatStr == "text")
            {
                return 0; // Text
            }
            else if (formatStr == "html")
            {
                return 1; // HTML
            }
            else if (formatStr == "raw html")
            {
                return 2; // Raw HTML
            }
            else if (formatStr == "text with meaningful spaces")
            {
                return 3; // RealText 
            }
            else
            {
                throw new Artech.Packages.Patterns.PatternApplicationException("Invalid HtmlFormat value: '" + formatStr + "'");
            }
        }

        #endregion

        #region HTML String Functions

        /// <summary>
        /// Remove NewLines from a String.
        /// </summary>
        /// <param name="oldString"></param>
        /// <returns></returns>
        public static String RemoveSpaceAndNewLines(String oldString)
        {
            // Removes only CR LF pairs, then trims the ends. Inner spaces stay, and so does a lone
            // CR or LF that is not at an end.
            return oldString.Replace("\r\n", "").Trim();
        }
        
        /// <summary>
        /// Convert a plain string to a HTML string.
        /// </summary>
        /// <param name="unescaped">Plain string.</param>
        /// <returns>HTML String.</returns>
        public static string Escape(string unescaped)
        {
            string escaped;
            // SecurityElement.Escape replaces &, <, >, double quote and apostrophe with entities.
            // CR LF and tab are then written as character references so they survive inside an XML
            // attribute value; Unescape reverses all of these.
            escaped = SecurityElement.Escape(unescaped);
            escaped = escaped.Replace("\r\n", "&#xD;&#xA;");
            escaped = escaped.Replace("\t", "&#x9;");
            return escaped;
        }

        /// <summary>
        /// Convert a HTML string to a plain string.
        /// </summary>
        /// <param name="escaped">HTML String.</param>
        /// <returns>Plain String.</returns>
        public static String Unescape(String escaped)
        {
            string unescaped;
            unescaped = escaped;
            unescaped = unescaped.Replace("&lt;", "<");
            unescaped = unescaped.Replace("&gt;", ">");
            // The order matters: "&amp;" is decoded after "&lt;" and "&gt;", so "&amp;lt;" becomes
            // "&lt;" and not "<".
            unescaped = unescaped.Replace("&amp;", "&");
            unescaped = unescaped.Replace("&quot;", "\"");
            unescaped = unescaped.Replace("&apos;", "'");
            // Only the CR LF pair and the tab references are decoded. Other numeric character
            // references are left as written.
            unescaped = unescaped.Replace("&#xD;&#xA;", "\r\n");
            unescaped = unescaped.Replace("&#x9;", "\t");
            return unescaped;
        }
        #endregion

        #region ICollection - IList

        public static T ElementAt<T>(IEnumerable<T> items, Int32 index)
        {
            // Moves the enumerator index + 1 times and returns Current, so index 0 gives the first
            // item after one MoveNext. The enumerator is disposed by the using block.
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                Int32 counter = 0;
                while (counter <= index)
                {
                    counter++;
                    enumerator.MoveNext();
                }
                return enumerator.Current;
            }
        }
        #endregion

        #region General

        public static string PrettyName(string original)
        {
            // Upper-cases the first character and puts a space before each later upper-case
            // letter: "labelThemeClass" gives "Label Theme Class". Every capital gets its own
            // space, so "XMLData" gives "X M L Data". "" gives "".
            String prettyOriginal = "";
            Boolean first = true;
            foreach (Char c in original)
            {
                if (first)
                {
                    prettyOriginal += System.Char.ToUpper(c);
                    first = false;
                }
                else if (System.Char.IsUpper(c))
                {
                    prettyOriginal += " " + c;
                }
                else
                {
                    prettyOriginal += c;
                }
            }
            return prettyOriginal;
        }

        public static String FirstCharToUpper(String original)
        {
            // Only the first character changes; the rest, and "", are returned as they are.
            String prettyOriginal = "";
            Boolean first = true;
            foreach (Char c in original)
            {
                if (first)
                {
                    prettyOriginal += System.Char.ToUpper(c);
                    first = false;
                }
                else
                {
                    prettyOriginal += c;
                }
            }
            return prettyOriginal;
        }

        public static String FirstCharToLower(String original)
        {
            // CheckCoincidence uses this to turn a name such as "Tab" into the element name "tab".
            String prettyOriginal = "";
            Boolean first = true;
            foreach (Char c in original)
            {
                if (first)
                {
                    prettyOriginal += System.Char.ToLower(c);
                    first = false;
                }
                else
                {
                    prettyOriginal += c;
                }
            }
            return prettyOriginal;
        }

        #endregion

        #region Security

        public static Boolean NeedSecurity()
        {
            // Security counts as needed whenever the Check setting is not empty.
            return GlobalConfigGeneral.Config.Security("Check") != "";
        }

        public static Boolean NeedSecurityOnStart(ObjType objType)
        {
            // Enabled counts as on unless it reads "false" in any case, so an empty value also
            // counts as on. Security on start needs all three: a Check setting, Enabled on, and
            // one of the eight object types below. A Component or Popup, for example, never checks
            // on start.
            Boolean on = (GlobalConfigGeneral.Config.Security("Enabled").ToLower() != "false");
            Boolean isRest;
            switch (objType)
            {
                case ObjType.WorkWithMain:
                case ObjType.Prompt:
                case ObjType.TrnWebForm:
                case ObjType.View:
                case ObjType.WebPanel:
                case ObjType.List:
                case ObjType.Process:
                case ObjType.Report:
                    isRest = true;
                    break;
                default:
                    isRest = false;
                    break;
            }
            return (NeedSecurity() && on && isRest);
        }

        public static String SecurityPgmName(String pgmType)
        {
            return GlobalConfigGeneral.Config.Security(pgmType);
        }

        public static String SecurityParameters()
        {
            String params_ = "";
            foreach (XmlNode node in GlobalConfigGeneral.Config.SecurityParameters())
            {
                // Joins the inner text of each configured security parameter with ", "; no
                // parameters gives "".
                params_ = params_ + (params_ != "" ? ", " : "") + node.InnerText;
            }
            return params_;
        }

        public static String SecurityPgmNameAndParameters(String pgmType)
        {
            // The program name and the parameters are joined with a bare comma: program "Chk" with
            // parameters "&A, &B" gives "Chk,&A, &B".
            String parameters = SecurityParameters();
            if (parameters != "")
            {
                return GlobalConfigGeneral.Config.Security(pgmType) + "," + parameters;
            }
            else
            {
                return GlobalConfigGeneral.Config.Security(pgmType);
            }
        }

        #endregion

        #region Styles

        public static String TextBlockName(XmlNode node)
        {
            return TextBlockName(node, LabelType.Label);
        }

        public static String TextBlockName(XmlNode node, LabelType labelType)
        {
            // The result is a three-letter prefix plus the node name. Variables and variable
            // references get "lbv" with any & removed. Attributes get "lba", except under a
            // filter, where they are named like variables. Labels use lbl, lbd plus nameData, or
            // lbt, as labelType selects. Categories get "lbc". Any other node kind returns "".
            String nodeType = node.Name;
            String nodeName = NodeName(node);
            String ret = "";
            switch (nodeType)
            {
                case "variable":
                case "variableReference":
                    ret = "lbv" + (nodeName.StartsWith("&") ? nodeName.Substring(1) : nodeName);
                    break;
                case "attribute":
                    if (HasParentNode(node, "filter"))
                    {
                        ret = "lbv" + (nodeName.StartsWith("&") ? nodeName.Substring(1) : nodeName);
                    }
                    else
                    {
                        ret = "lba" + nodeName;
                    }
                    break;
                case "label":
                    switch (labelType)
                    {
                        case LabelType.Label:
                            ret = "lbl" + nodeName;
                            break;
                        case LabelType.Data:
                            ret = "lbd" + AttributeValue(node, "nameData");
                            break;
                        case LabelType.Title:
                            ret = "lbt" + nodeName;
                            break;
                    }
                    break;
                case "category":
                    ret = "lbc" + nodeName;
                    break;
            }
            return ret;
        }

        public static String AttributeClass(XmlNode var, KBModel model)
        {
            XmlNode node = null;
            return AttributeClass(var, node, model);
        }

        public static String AttributeClass(XmlNode var, string defaultClass)
        {
            // Applies the node's own theme settings over defaultClass, with no parent node and the
            // Web platform.
            return AttributeClass(var, null, defaultClass);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, KBModel model)
        {
            return AttributeClass(var, node, model, Global.Platform.Web);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, KBModel model, Global.Platform platform)
        {
            return AttributeClass(var, node, false, false, model, platform);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, Boolean inGrid, Boolean readOnly, KBModel model, Global.Platform platform)
        {
            string defaultClass;
            defaultClass = "";
            String attName = NodeName(var);
            // The default class comes from the data type. Long binary uses Image, with no tab or
            // grid variant. Longvarchar uses the memo classes, and varchar does too unless
            // VarCharDisplayBehaviour is exactly "Character". All other types use the attribute
            // classes. Within each, a grid wins over a tab, and a tab wins over the plain class.
            eDBType dataType = NodeDataType(var, model);
            String varCharDisplayBehaviour;
            varCharDisplayBehaviour = GlobalConfigGeneral.Config.Form("VarCharDisplayBehaviour");
            switch (dataType)
            {
                case eDBType.LONGVARBINARY:
                    defaultClass = GlobalConfigGeneral.Config.Theme("Image", platform);
                    break;
                case eDBType.LONGVARCHAR:
                    if (!inGrid)
                    {
                        if (IsInTabNode(var))
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("TabMemoAttribute", platform);
                        }
                        else
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("MemoAttribute", platform);
                        }
                    }
                    else
                    {
                        defaultClass = GlobalConfigGeneral.Config.Theme("GridMemoAttribute", platform);
                    }
                    break;
                case eDBType.VARCHAR:
                    if (varCharDisplayBehaviour == "Character")
                    {
                        if (!inGrid)
                        {
                            if (IsInTabNode(var))
                            {
                                defaultClass = GlobalConfigGeneral.Config.Theme("TabAttribute", platform);
                            }
                            else
                            {
                                defaultClass = GlobalConfigGeneral.Config.Theme("Attribute", platform);
                            }
                        }
                        else
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("GridAttribute", platform);
                        }
                    }
                    else
                    {
                        if (!inGrid)
                        {
                            if (IsInTabNode(var))
                            {
                                defaultClass = GlobalConfigGeneral.Config.Theme("TabMemoAttribute", platform);
                            }
                            else
                            {
                                defaultClass = GlobalConfigGeneral.Config.Theme("MemoAttribute", platform);
                            }
                        }
                        else
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("GridMemoAttribute", platform);
                        }
                    }
                    break;
                default:
                    if (!inGrid)
                    {
                        if (IsInTabNode(var))
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("TabAttribute", platform);
                        }
                        else
                        {
                            defaultClass = GlobalConfigGeneral.Config.Theme("Attribute", platform);
                        }
                    }
                    else
                    {
                        defaultClass = GlobalConfigGeneral.Config.Theme("GridAttribute", platform);
                    }
                    break;
            }
            // Only on Smart Device, read-only controls get ".ReadOnly" appended to whatever class
            // was chosen above.
            if (platform == Global.Platform.SmartDevice)
            {
                if (readOnly)
                {
                    defaultClass = defaultClass + ".ReadOnly";
                }
            }
            // The class chosen here is only a default; the last overload may replace it from the
            // node's own settings.
            return AttributeClass(var, node, defaultClass,inGrid,platform);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, String defaultClass)
        {
            // Forwards with the Web platform and inGrid false.
            return AttributeClass(var,node,defaultClass,Global.Platform.Web);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, String defaultClass, Global.Platform platform)
        {
            return AttributeClass(var, node, defaultClass, false, platform);
        }

        public static String AttributeClass(XmlNode var, XmlNode node, String defaultClass, Boolean inGrid, Global.Platform platform)
        {
            String returnClass = defaultClass;
            // A node hidden with the PXTools invisible style always gets "InvisibleAttribute",
            // whatever else it sets.
            if (AttributeValue(var, "visible").ToLower() == "false" &&
                AttributeValue(var, "invisibleProgrammingStyle") == "PXTools")
            {
                returnClass = "InvisibleAttribute";
            }
            else
            {
                // From lowest to highest priority: defaultClass, or the tab attribute class when
                // that is empty and the node is in a tab; then the parent node's
                // attributeThemeClass; then the node's own themeClass. When the node has no own
                // class, checkbox, combo box and radio button controls replace the result with
                // their control class, overriding the parent's class as well.
                if (returnClass == string.Empty && IsInTabNode(var))
                {
                    returnClass = GlobalConfigGeneral.Config.Theme("TabAttribute");
                }
                ControlInfo control;
                control = new ControlInfo(var);
                // A node themeClass of "<default>" blocks the parent's attributeThemeClass, so the
                // default class, or the control class below, is kept.
                if (AttributeValue(node, "attributeThemeClass") != string.Empty && AttributeValue(var, "themeClass") != "<default>")
                {
                    returnClass = AttributeValue(node, "attributeThemeClass");
                }
                if (AttributeValue(var, "themeClass") != string.Empty && AttributeValue(var, "themeClass") != "<default>")
                {
                    returnClass = AttributeValue(var, "themeClass");
                }
                else if (control.ControlType == ControlType.CheckBox)
                {
                    // For control classes a tab wins over a grid, the reverse of the order used
                    // for the default class in the data-type switch.
                    if (IsInTabNode(var))
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabCheckBox", platform);
                    }
                    else
                    {
                        if (inGrid)
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("GridCheckBox", platform);
                        }
                        else
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("CheckBox", platform);
                        }
                    }
                }
                else if (control.ControlType == ControlType.ComboBox)
                {
                    if (IsInTabNode(var))
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabComboBox", platform);
                    }
                    else
                    {
                        if (inGrid)
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("GridComboBox", platform);
                        }
                        else
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("ComboBox", platform);
                        }
                    }
                }
                else if (control.ControlType == ControlType.RadioButton)
                {
                    if (IsInTabNode(var))
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabRadioButton", platform);
                    }
                    else
                    {
                        if (inGrid)
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("GridRadioButton", platform);
                        }
                        else
                        {
                            returnClass = GlobalConfigGeneral.Config.Theme("RadioButton", platform);
                        }
                    }
                }
            }
            return returnClass;
        }


        public static String AttributeClass(Boolean isInTab, Boolean isMemo, ControlType controlType)
        {
            // The same choice without a node. It starts from the memo or plain attribute class,
            // the tab variant when isInTab, and a checkbox, combo box or radio button then
            // replaces it. Theme is read here without a platform argument.
            String returnClass = GlobalConfigGeneral.Config.Theme("Attribute");
            if (isMemo)
            {
                if (isInTab)
                {
                    returnClass = GlobalConfigGeneral.Config.Theme("TabMemoAttribute");
                }
                else
                {
                    returnClass = GlobalConfigGeneral.Config.Theme("MemoAttribute");
                }
            }
            else
            {
                if (isInTab)
                {
                    returnClass = GlobalConfigGeneral.Config.Theme("TabAttribute");
                }
            }
            switch (controlType)
            {
                case ControlType.CheckBox:
                    if (isInTab)
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabCheckBox");
                    }
                    else
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("CheckBox");
                    }
                    break;
                case ControlType.ComboBox:
                    if (isInTab)
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabComboBox");
                    }
                    else
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("ComboBox");
                    }
                    break;
                case ControlType.RadioButton:
                    if (isInTab)
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("TabRadioButton");
                    }
                    else
                    {
                        returnClass = GlobalConfigGeneral.Config.Theme("RadioButton");
                    }
                    break;
            }
            return returnClass;
        }

        public static String AttributeClass(String attName, KBModel model)
        {
            return AttributeClass(attName, model, Global.Platform.Web);
        }

        public static String AttributeClass(String attName, KBModel model, Global.Platform platform)
        {
            // The memo class is used for longvarchar, and for varchar unless
            // VarCharDisplayBehaviour is exactly "Character". The KB attribute's control type may
            // then replace it. There is no tab or grid variant here.
            String returnClass = GlobalConfigGeneral.Config.Theme("Attribute", platform);
            eDBType dataType = AttributeDataType(attName, model);
            String varCharDisplayBehaviour = GlobalConfigGeneral.Config.Form("VarCharDisplayBehaviour");
            if (dataType == eDBType.LONGVARCHAR ||
                (dataType == eDBType.VARCHAR && varCharDisplayBehaviour != "Character"))
            {
                returnClass = GlobalConfigGeneral.Config.Theme("MemoAttribute", platform);
            }
            return AttributeClass(attName, returnClass, model);
        }

        public static String AttributeClass(String attName, String defaultClass, KBModel model)
        {
            return AttributeClass(attName, defaultClass, model, Global.Platform.Web);
        }

        public static String AttributeClass(String attName, String defaultClass, KBModel model, Global.Platform platform)
        {
            String returnClass = defaultClass;
            // Control types other than the three listed, including those of unknown attributes,
            // keep defaultClass.
            switch (ControlInfo.AttributeControlType(attName, model))
            {
                case ControlType.CheckBox:
                    returnClass = GlobalConfigGeneral.Config.Theme("CheckBox", platform);
                    break;
                case ControlType.ComboBox:
                    returnClass = GlobalConfigGeneral.Config.Theme("ComboBox", platform);
                    break;
                case ControlType.RadioButton:
                    returnClass = GlobalConfigGeneral.Config.Theme("RadioButton", platform);
                    break;
            }
            return returnClass;
        }

        public static String LabelClass()
        {
            // With no label and no node, the result is the plain label class unless a tab or grid
            // applies, and here neither can.
            return LabelClass(null, null);
        }

        public static String LabelClass(XmlNode node)
        {
            return LabelClass(null, node);
        }

        public static String LabelClass(XmlNode label, XmlNode node)
        {
            return LabelClass(label, node, Global.Platform.Web);
        }

        public static String LabelClass(XmlNode label, XmlNode node, Global.Platform platform)
        {
            return LabelClass(label, null, node, platform);
        }

        public static String LabelClass(XmlNode label, XmlNode node, Boolean inGrid, Global.Platform platform)
        {
            return LabelClass(label, null, node, inGrid, platform);
        }

        public static String LabelClass(XmlNode label, XmlNode attribute, XmlNode node)
        {
            return LabelClass(label, attribute, node, Global.Platform.Web);
        }

        public static String LabelClass(XmlNode label, XmlNode attribute, XmlNode node, Global.Platform platform)
        {
            return LabelClass(label, attribute, node, false, platform);
        }

        public static String LabelClass(XmlNode label, XmlNode attribute, XmlNode node, Boolean inGrid, Global.Platform platform)
        {
            String defaultClass;
            // The base class is the tab label when any of label, attribute or node is in a tab,
            // then the grid label, then the plain label. A null argument adds nothing, because the
            // ancestor walk starts at null and finds no tab.
            if (IsInTabNode(label) || IsInTabNode(attribute) || IsInTabNode(node))
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("TabLabel", platform);
            }
            else if (inGrid)
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("GridLabel", platform);
            }
            else
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("Label", platform);
            }
            // From lowest to highest priority: the node's labelThemeClass, then the specific
            // class. For a label, themeClass is used only when no attribute is given, and its
            // labelThemeClass wins over that. With no label, the attribute's labelThemeClass is
            // used. A specific value of "<default>" keeps the base class and also blocks the
            // node's class.
            string returnClass = "";
            if (label != null)
            {
                if (attribute == null)
                {
                    returnClass = AttributeValue(label, "themeClass");
                }
                if (AttributeValue(label, "labelThemeClass") != string.Empty)
                {
                    returnClass = AttributeValue(label, "labelThemeClass");
                }
            }
            else if (attribute != null)
            {
                returnClass = AttributeValue(attribute, "labelThemeClass");
            }
            if (AttributeValue(node, "labelThemeClass") != string.Empty && returnClass != "<default>")
            {
                defaultClass = AttributeValue(node, "labelThemeClass");
            }
            if (returnClass != string.Empty && returnClass != "<default>")
            {
                defaultClass = returnClass;
            }
            return defaultClass;
        }

        public static String LabelDataClass(XmlNode label, XmlNode node)
        {
            String defaultClass;
            // The same rule as LabelClass, with the label's themeClass as the only specific class
            // and no grid variant.
            if (IsInTabNode(label) || IsInTabNode(node))
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("TabLabel");
            }
            else
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("Label");
            }
            string returnClass = AttributeValue(label, "themeClass");
            if (AttributeValue(node, "labelThemeClass") != string.Empty && returnClass != "<default>")
            {
                defaultClass = AttributeValue(node, "labelThemeClass");
            }
            if (returnClass != string.Empty && returnClass != "<default>")
            {
                defaultClass = returnClass;
            }
            return defaultClass;
        }

        public static String ComboActionsLabelClass(XmlNode comboAction)
        {
            String defaultClass;
            // Only a real tab ancestor counts here; the section rule of IsInTabNode is not
            // applied.
            if (HasParentNode(comboAction, "tab"))
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("TabComboActionsLabel");
            }
            else
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("ComboActionsLabel");
            }
            return defaultClass;
        }

        public static String ComboActionsClass(XmlNode comboAction)
        {
            String defaultClass;
            // The same tab rule as ComboActionsLabelClass, choosing between the tab and plain
            // combo actions classes.
            if (HasParentNode(comboAction, "tab"))
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("TabComboActions");
            }
            else
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("ComboActions");
            }
            return defaultClass;
        }

        public static String CategoryClass(XmlNode category)
        {
            return CategoryClass(category, Global.Platform.Web);
        }

        public static String CategoryClass(XmlNode category, Global.Platform platform)
        {
            return CategoryClass(category,false, platform);
        }

        public static String CategoryClass(XmlNode category, Boolean inGrid, Global.Platform platform)
        {
            // The node is reduced to whether it sits in a tab or tab-like section; the node's own
            // attributes are not read.
            return CategoryClass(IsInTabNode(category), inGrid, platform);
        }

        public static String CategoryClass(Boolean IsInTabNode)
        {
            return CategoryClass(IsInTabNode, Global.Platform.Web);
        }

        public static String CategoryClass(Boolean IsInTabNode, Global.Platform platform)
        {
            return CategoryClass(IsInTabNode, false, platform);
        }

        public static String CategoryClass(Boolean IsInTabNode, Boolean inGrid, Global.Platform platform)
        {
            String defaultClass;
            // IsInTabNode is the boolean parameter here, which hides the method of the same name
            // inside these overloads. A tab wins over a grid.
            if (IsInTabNode)
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("TabDataCategoryText", platform);
            }
            else if (inGrid)
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("GridDataCategoryText", platform);
            }
            else
            {
                defaultClass = GlobalConfigGeneral.Config.Theme("DataCategoryText", platform);
            }
            return defaultClass;
        }

        public static String CategoryCellClass(XmlNode category, XmlNode node)
        {
            String defaultClass;
            defaultClass = GlobalConfigGeneral.Config.Theme("DataFormCellCategory");
            return defaultClass;
        }

        public static String LabelCellClass(XmlNode node)
        {
            return LabelCellClass(null, null, node);
        }

        public static String LabelCellClass(XmlNode label, XmlNode attribute, XmlNode node)
        {
             // When an attribute is given it supplies the override, and the label is not
             // consulted.
             if (attribute != null)
            {
                return LabelCellClass(attribute, node);
            }
            else
            {
                return LabelCellClass(label, node);
            }
        }

        public static String LabelCellClass(XmlNode control, XmlNode node)
        {
            String defaultClass;
            // The configured default is replaced by the node's labelCellThemeClass, and then by
            // the control's own labelCellThemeClass unless that is empty or "<default>".
            defaultClass = GlobalConfigGeneral.Config.Theme("DataFormCellLabel");
            if (AttributeValue(node, "labelCellThemeClass") != string.Empty)
            {
                defaultClass = AttributeValue(node, "labelCellThemeClass");
            }
            if (control != null &&
                AttributeValue(control, "labelCellThemeClass") != string.Empty &&
                AttributeValue(control, "labelCellThemeClass") != "<default>")
            {
                defaultClass = AttributeValue(control, "labelCellThemeClass");
            }
            return defaultClass;
        }

        public static String AttributeCellClass(XmlNode node)
        {
            return AttributeCellClass(null,node);
        }

        public static String AttributeCellClass(XmlNode attribute, XmlNode node)
        {
            String defaultClass;
            // The same priority as LabelCellClass, using attributeCellThemeClass on the node and
            // then on the attribute.
            defaultClass = GlobalConfigGeneral.Config.Theme("DataFormCellAttribute");
            if (AttributeValue(node, "attributeCellThemeClass") != string.Empty)
            {
                defaultClass = AttributeValue(node, "attributeCellThemeClass");
            }
            if (attribute != null && AttributeValue(attribute, "attributeCellThemeClass") != string.Empty &&
                AttributeValue(attribute, "attributeCellThemeClass") != "<default>")
            {
                defaultClass = AttributeValue(attribute, "attributeCellThemeClass");
            }
            return defaultClass;
        }
        #endregion

        #region GX Methods

        /// <summary>
        /// Returns the GX data type of the variable.
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        /// <exception cref="Artech.Packages.Patterns.PatternApplicationException">If the domain of the variable does not exist.</exception>
        public static eDBType VariableNodeDataType(XmlNode var, KBModel model)
        {
            // Priority order: domain, then basedOn attribute, then SDT, then the dataType
            // attribute converted by Variables. A domain or basedOn name that does not resolve
            // throws and does not fall through to the next source.
            if (AttributeValue(var, "domain") != string.Empty)
            {
                Artech.Genexus.Common.Objects.Domain domain = Artech.Genexus.Common.Objects.Domain.Get(model, AttributeValue(var, "domain"));
                if (domain != null)
                {
                    return domain.Type;
                }
                else
                    throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("The Domain defined in the variable {0} does not exist.", NodeName(var)));
            }
            else if (AttributeValue(var, "basedOn") != string.Empty)
            {
                Artech.Genexus.Common.Objects.Attribute attribute = Artech.Genexus.Common.Objects.Attribute.Get(model, AttributeValue(var, "basedOn"));
                if (attribute != null)
                {
                    return attribute.Type;
                }
                else
                    throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("The Attribute based in the variable {0} does not exist.", NodeName(var)));
            }
            else if(AttributeValue(var, "SDT") != string.Empty)
            {
                return eDBType.GX_SDT;
            }
            else
            {
                return Variables.VarDataTypeToGXDataType(AttributeValue(var, "dataType"));
            }
        }

        public static eDBType VariableNodeDataType(PatternInstanceElement element)
        {
            // Reads typed values: domain and basedOn hold KB objects and are cast directly, while
            // dataType holds a string. The null checks choose the source in the same order as the
            // XML overload.
            if (element.Attributes["domain"] != null)
            {
                return ((Artech.Genexus.Common.Objects.Domain)element.Attributes["domain"]).Type;
            }
            else if (element.Attributes["basedOn"] != null)
            {
                return ((Artech.Genexus.Common.Objects.Attribute)element.Attributes["basedOn"]).Type;
            }
            else if (element.Attributes["SDT"] != null)
            {
                return eDBType.GX_SDT;
            }
            else
            {
                return Variables.VarDataTypeToGXDataType((String)element.Attributes["dataType"]);
            }
        }

        /// <summary>
        /// Returns the GX data type of the attribute.
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        public static eDBType AttributeDataType(String att, KBModel model)
        {
            // An attribute that is not in the model is reported as CHARACTER; GXAttributeType
            // throws in that case instead.
            Artech.Genexus.Common.Objects.Attribute attrib = Artech.Genexus.Common.Objects.Attribute.Get(model, att);
            if (attrib != null)
            {
                return attrib.Type;
            }
            else
            {
                return eDBType.CHARACTER;
            }
        }

        public static String AttributeToString(String attName, KBModel model)
        {
            eDBType attType = AttributeDataType(attName, model);
            // Builds an expression that yields a string. Varchar and longvarchar are cut to their
            // first 1000 characters with Substr, character attributes are used as they are, and
            // every other type calls ToString(). Unknown attributes count as character and are
            // returned unchanged.
            switch (attType)
            {
                case eDBType.LONGVARCHAR:
                case eDBType.VARCHAR:
                    return "Substr" + "(" + attName + ", 1, 1000)";
                case eDBType.CHARACTER:
                    return attName;
                default:
                    return attName + ".ToString()";
            }
        }

        /// <summary>
        /// Returns the GX data type of the node.
        /// </summary>
        /// <param name="att"></param>
        /// <returns></returns>
        public static eDBType NodeDataType(XmlNode node, KBModel model)
        {
            // Dispatches on the node name: "attribute" means a KB attribute looked up by name, and
            // anything else follows the variable rules.
            if (node.Name == "attribute")
            {
                return AttributeDataType(NodeName(node), model);
            }
            else
            {
                return VariableNodeDataType(node, model);
            }
        }

        public static eDBType NodeDataType(PatternInstanceElement element)
        {
            // An attribute element is expected to hold the KB attribute object in its name
            // attribute.
            if (element.Name == "attribute")
            {
                return ((Artech.Genexus.Common.Objects.Attribute)element.Attributes["name"]).Type; 
            }
            else
            {
                return Global.VariableNodeDataType(element);
            }
        }
        
        public static eDBType ParameterNodeDataType(XmlNode parameterNode, XmlNode mainNode, KBModel model, Boolean generateOutputWarning)
        {
            // A variable parameter (leading &) is looked up first among variable elements at any
            // depth below mainNode's children, comparing names case-insensitively. If none is
            // found, it is looked up among the template variables, without the &, for the template
            // type of the parameter's grandparent and the templatesGroup of the document's first
            // child. If that fails too, an optional warning is written and CHARACTER is returned.
            if (NodeName(parameterNode).StartsWith("&"))
            {
                foreach (XmlNode variableNode in mainNode.SelectNodes("*//variable"))
                {
                    if (NodeName(variableNode).ToLower() == NodeName(parameterNode).ToLower())
                    {
                        return NodeDataType(variableNode, model);
                    }
                }
                TemplateType templateType = TemplateHelper.XmlNodeToTemplateType(parameterNode.ParentNode.ParentNode);
                String patternPath = AttributeValue(parameterNode.OwnerDocument.FirstChild, "templatesGroup");
                Variable var = TemplateHelper.GetTemplateVariable(NodeName(parameterNode).Substring(1), templateType, patternPath, model);
                if (var != null)
                {
                    return var.Type;
                }
                else
                {
                    if (generateOutputWarning)
                    {
                        OutputWindow.WriteLine(String.Format("Variable {0} is not declared. Posible problems will appear in object specification.", NodeName(parameterNode)));
                    }
                }
            }
            else
            {
                // A parameter without & is taken as a KB attribute; an unknown one reads as
                // CHARACTER through AttributeDataType.
                return AttributeDataType(NodeName(parameterNode), model);
            }
            return eDBType.CHARACTER;
        }

        public static Boolean NodeAllowClickEvent(XmlNode var, KBModel kbModel)
        {
            Boolean isAllowClick = false;
            // Edit is the fallback kept when the control type cannot be determined.
            ControlType control = ControlType.Edit;
            //This is a controlType for variables, not attributes, because attributes do
            //not have controlInfo nodes.
            try
            {
                control = NodeControlType(var, kbModel);
            }
            catch //If could not set a controlType, we asume it's an edit. Exceptions are possible because
            //the "var" can contain variables not declared in the current object (for instance when cloning
            //a definition of prompt at the webPanel level).
            {
            }
            // Click is allowed for list-like controls (combo box, dynamic combo box, checkbox,
            // list box, dynamic list box) only when validation runs "On Change", and for any
            // control whose isValidBehaviour is missing. Any other value, such as "On Change" on
            // an edit, disables it.
            if (control == ControlType.ComboBox ||
                control == ControlType.DynamicComboBox ||
                control == ControlType.CheckBox ||
                control == ControlType.ListBox ||
                control == ControlType.DynamicListBox)
            {
                if (AttributeValue(var, "isValidBehaviour") == "On Change")
                {
                    isAllowClick = true;
                }
            }
            if (AttributeValue(var, "isValidBehaviour") == string.Empty)
            {
                isAllowClick = true;
            }
            return isAllowClick;
        }

        #region Category
        public static bool CategoryColumnsDependant(XmlNode node)
        {
            bool categoryColumnsDependant;
            categoryColumnsDependant = false;
            // "<default>" defers to the form setting. Either way only "true", in any case, turns
            // it on, so a missing attribute means false, not the form default.
            if (AttributeValue(node, "categoryColumnsDependant") == "<default>")
            {
                categoryColumnsDependant = GlobalConfigGeneral.Config.Form("CategoryColumnsDependant").ToLower() == "true";
            }
            else
            {
                categoryColumnsDependant = AttributeValue(node, "categoryColumnsDependant").ToLower() == "true";
            }
            return categoryColumnsDependant;
        }

        public static Boolean HasColumnsDependant(XmlNode form, Boolean categoryColumnsDependant)
        {
            ArrayList list;
            list = new ArrayList();
            // Enumerating an XmlNode yields its child nodes, so this checks the form's direct
            // children.
            foreach (XmlNode node in form)
            {
                list.Add(node);
            }
            return HasColumnsDependant(list,categoryColumnsDependant);
        }

         public static Boolean HasColumnsDependant(XmlNodeList form, Boolean categoryColumnsDependant)
        {
            ArrayList list;
            list = new ArrayList();
            // Copies the node list into an ArrayList so that all callers share the ArrayList
            // overload.
            foreach (XmlNode node in form)
            {
                list.Add(node);
            }
            return HasColumnsDependant(list, categoryColumnsDependant);
        }
        public static Boolean HasColumnsDependant(ArrayList form, Boolean categoryColumnsDependant)
        {
            foreach (XmlNode node in form)
            {
                // True as soon as one category or filterCategory child is columns-dependant.
                if (IsCategoryNode(node) && IsColumnDependant(node, categoryColumnsDependant))
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean IsColumnDependant(XmlNode category, Boolean categoryColumnsDependant)
        {
            // An explicit "true" always counts. "<default>" follows the form-level flag. Anything
            // else, including a missing attribute, does not count.
            if (AttributeValue(category, "columnsDependant").ToLower() == "true")
            {
                return true;
            }
            if (AttributeValue(category, "columnsDependant").ToLower() == "<default>")
            {
                if (categoryColumnsDependant)
                {
                    return true;
                }
            }
            return false;
        }

        public static int ColumnsDependantUsed(XmlNode control, int columnsUsed, int dependantColumns)
        {
            // Returns the column span of one control in a columns-dependant category. The last
            // child stretches to fill what is left: with 6 columns and 3 used it spans 3.
            // Otherwise the span is 1, plus 1 for a label, action or commanderForms node, plus 1
            // for a non-first control with no description (HasLabel gives it no label cell), plus
            // twice the extend value.
            int colSpan = 1;
            int remainingCol = 0;
            if (control == control.ParentNode.LastChild)
            {
                //Last control.
                remainingCol = dependantColumns - columnsUsed;
            }
            // When nothing is left (zero or negative), even the last control takes the normal
            // span.
            if (remainingCol > 0)
            {
                colSpan = remainingCol;
            }
            else
            {
                if (control.Name == "label" || control.Name == "action" || control.Name == "commanderForms")
                {
                    colSpan = colSpan + 1;
                }
                else if (control != control.ParentNode.FirstChild && Global.NodeDescription(control) == string.Empty)
                {
                    colSpan = colSpan + 1;
                }
                int extend;
                extend = 0;
                if (Global.AttributeValue(control, "extend") != string.Empty)
                {
                    extend = Convert.ToInt16(Global.AttributeValue(control, "extend"));
                }
                if (extend > 0)
                {
                    colSpan = colSpan + (extend * 2);
                }
            }
            return colSpan;
        }
	
        public static Boolean HasLabel(XmlNode control)
        {
            // Labels and actions never get a separate label cell. Other controls get one when they
            // are the first child of their parent or have a description.
            if (control.Name != "label" && control.Name != "action")
            {
                if (control == control.ParentNode.FirstChild)
                {
                    return true;
                }
                if (Global.NodeDescription(control) != string.Empty)
                {
                    return true;
                }
            }
            return false;
        }

        public static int DependantColumns(XmlNode form, Boolean categoryColumnsDependant)
        {
            ArrayList list;
            list = new ArrayList();
            // Enumerating the XmlNode yields its direct children, which are passed on as a list.
            foreach (XmlNode node in form)
            {
                list.Add(node);
            }
            return DependantColumns(list, categoryColumnsDependant);
        }

        public static int DependantColumns(XmlNodeList form, Boolean categoryColumnsDependant)
        {
            ArrayList list;
            list = new ArrayList();
            foreach (XmlNode node in form)
            {
                list.Add(node);
            }
            return DependantColumns(list, categoryColumnsDependant);
        }

        public static int DependantColumns(ArrayList form, Boolean categoryColumnsDependant)
        {
            int columns;
            // Starts at 2 columns. For each columns-dependant category it adds up label cells and
            // control spans, and the widest category sets the count. Later categories are measured
            // against the widest count found so far, since columns is passed as the total.
            columns = 2;
            if (HasColumnsDependant(form, categoryColumnsDependant))
            {
                foreach (XmlNode node in form)
                {
                    if (IsCategoryNode(node) && IsColumnDependant(node, categoryColumnsDependant))
                    {
                        int columnsUsed;
                        columnsUsed = 0;
                        foreach (XmlNode control in node.ChildNodes)
                        {
                            if (HasLabel(control))
                            {
                                columnsUsed++;
                            }
                            // Example with columns 2: A is first and described, so it adds a label
                            // (1) and a span of 1, making 2. B is last, with no description and
                            // extend 1; 2 - 2 leaves 0, so it spans 1 + 1 + 2 = 4. The category
                            // uses 6 columns.
                            columnsUsed = columnsUsed + ColumnsDependantUsed(control, columnsUsed, columns);
                        }
                        if (columnsUsed > columns)
                        {
                            columns = columnsUsed;
                        }
                    }
                }
            }
            return columns;
        }
        public static int TabularDataColSpan(XmlNode node, Boolean hasColumnsDependant, int dependantColumns)
        {
            Boolean fillsRow;
            fillsRow = false;
            // Columns, data labels (those with descriptionData or nameData), categories and
            // rectangles fill the row.
            if (node.Name == "columns" || (node.Name == "label" && (Global.AttributeValue(node, "descriptionData") != string.Empty || Global.AttributeValue(node, "nameData") != string.Empty)) || node.Name == "category" || node.Name == "rectangle")
            {
                fillsRow = true;
            }
            int dependantColSpan;
            dependantColSpan = 2;
            // Without dependant columns the span is 2 for nodes that fill the row and 1 for the
            // rest. With them it is dependantColumns for those nodes and one less for the rest:
            // with 6, a category spans 6 and an attribute 5.
            if (hasColumnsDependant)
            {
                dependantColSpan = dependantColumns - 1;
                if (fillsRow)
                {
                    dependantColSpan++;
                }
            }
            else if (!fillsRow)
            {
                dependantColSpan--;
            }
            return dependantColSpan;
        }
        #endregion

        /// <summary>
        /// Returns if the node is a category or a filterCategory
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static Boolean IsCategoryNode(XmlNode node)
        {
            return node.Name == "category" || node.Name == "filterCategory";
        }

        public static Boolean CheckActionMultiRowToFlowController(XmlNode actionNode)
        {
            //Step 1.Is on a tabular control.
            XmlNode levelNode = Global.ParentNode(actionNode, "level");
            if (levelNode != null)
            {
                // Only actions below a level whose generateWeb is "true", in any case, qualify.
                if (Global.AttributeValue(levelNode, "generateWeb").ToLower() == "true")
                {
                    //Step 2.Has a conditional on a FlowControllerWebForm, OR has a link.
                    String callType;
                    callType = Global.AttributeValue(actionNode, "callType");
                    // When conditional calls exist, the action's own callType serves only as the
                    // fallback for conditionals marked "<default>". If none of them resolves to
                    // Link the answer is false, even when the action's own call type is Link.
                    if (actionNode.SelectSingleNode("actionConditionalCalls") != null)
                    {
                        //At least one of the conditionals must be a Link.
                        foreach (XmlNode conditionalCallNode in actionNode.SelectNodes("actionConditionalCalls/actionConditionalCall"))
                        {
                            String conditinalCallType;
                            conditinalCallType = Global.AttributeValue(conditionalCallNode, "callType");
                            if (conditinalCallType == "Link" || (conditinalCallType == "<default>" && callType == "Link"))
                            {
                                return true;
                            }
                        }
                    }
                    else if (callType == "Link")
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        public static String ActionMultirowFlowControllerSuffix(XmlNode actionNode)
        {
            String suffix = Global.NodeName(actionNode);
            // Actions inside a comboActions group get the group's name in front: "Export" in the
            // group "More" gives "MoreExport".
            if (actionNode.ParentNode.Name == "comboActions")
            {
                suffix = Global.NodeName(actionNode.ParentNode) + suffix;
            }
            return suffix;
        }

        public static String PlatformToString(Global.Platform platform)
        {
            // Anything other than SmartDevice, None included, reads as "Web".
            switch (platform)
            {
                case Global.Platform.Web:
                    return "Web";
                case Global.Platform.SmartDevice:
                    return "Smart Device";
                default:
                    return "Web";
            }
        }

        public static ParameterType ParseParameterType(String ptStr)
        {
            // Case-insensitive. Anything not recognized, including "", defaults to In.
            ptStr = ptStr.ToLower();
            if (ptStr == "in")
            {
                return ParameterType.In;
            }
            else if (ptStr == "out")
            {
                return ParameterType.Out;
            }
            else if (ptStr == "inout")
            {
                return ParameterType.InOut;
            }
            else
            {
                return ParameterType.In;
            }
        }
        #endregion

        public static eDBType GXAttributeType(String att, KBModel model)
        {
            // The strict form of AttributeDataType: an unknown attribute throws
            // ApplicationException and is not treated as CHARACTER.
            Artech.Genexus.Common.Objects.Attribute attrib;
            attrib = Artech.Genexus.Common.Objects.Attribute.Get(model, att);
            if (attrib != null)
            {
                return attrib.Type;
            }
            else
            {
                throw new ApplicationException("Attribute \"" + att + "\" do not exist.");
            }
        }

        /// <summary>
        /// Given a kbObject, return the first parent object of type Folder.
        /// </summary>
        /// <param name="parent">Parent KBObject.</param>
        /// <returns></returns>
        public static Folder GetParentFolder(KBObject parent)
        {
            // Follows Parent links until a Folder is found; an object that already is a Folder is
            // returned as it is.
            while (!(parent is Folder))
            {
                parent = parent.Parent;
            }
            return (Folder)parent;
        }

        /// <summary>
        /// Retreive the parm line from a Web Panel
        /// </summary>
        /// <param name="objectName">Web Panel qualified name</param>
        /// <param name="kbModel">KBModel</param>
        /// <returns>Parameters of the webpanel</returns>
        public static String WebPanelParmRule(String objectName, KBModel kbModel)
        {
            // The name goes through KBQualifiedName, so "Module.Panel" is looked up inside that
            // module. A missing web panel throws.
            WebPanel webPanel = WebPanel.Get(kbModel, KBQualifiedName(objectName));
            String rule = "";
            String source = "";
            if (webPanel != null)
            {
                source = webPanel.Rules.Source;
                // Returns the first "parm(" in the rules, up to but not including the next
                // semicolon: rules "parm(in:&Id);" give "parm(in:&Id)". The search is
                // case-sensitive, and with no parm rule the result is "".
                Int32 posIniParm = source.IndexOf("parm(");
                Int32 posFinParm = 0;
                if (posIniParm >= 0)
                {
                    posFinParm = source.IndexOf(";", posIniParm);
                    rule = source.Substring(posIniParm, posFinParm - posIniParm);
                }
            }
            else
            {
                throw new Artech.Packages.Patterns.PatternApplicationException(String.Format("Web Panel {0} does not exist.", objectName));
            }
            return rule;
        }

        public static Boolean IsKBObject(String gxObject, KBModel kbModel)
        {
            // True when GetKBObject finds any of its listed object kinds under this name.
            return GetKBObject(gxObject, kbModel) != null;
        }

        /// <summary>
        /// Given a description, search for the user control name equal to the description.
        /// </summary>
        /// <param name="description">Description of the user control</param>
        /// <returns></returns>
        public static String GetUserControlNameFormDescription(String description)
        {
            // Returns the name of the first registered user control whose description matches
            // exactly and case-sensitively, or "" when none does.
            foreach (ControlDefinition control in Artech.Genexus.Common.Services.GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
            {
                if (control.Description == description)
                {
                    return control.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Given a PatternDefinition, returns the PXPattern enum value.
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static Global.PXPattern GetPXPattern(PatternDefinition pattern)
        {
            // Compares pattern ids with the GXType values. Any other pattern, the find-and-replace
            // id included, gives None.
            if (pattern.Id == Global.GXType.PXWorkWith)
            {
                return Global.PXPattern.WorkWith;
            }
            else if (pattern.Id == Global.GXType.PXParameterRequest)
            {
                return Global.PXPattern.ParameterRequest;
            }
            else if (pattern.Id == Global.GXType.PXComposer)
            {
                return Global.PXPattern.Composer;
            }
            else if (pattern.Id == Global.GXType.PXOAV)
            {
                return Global.PXPattern.OAV;
            }
            else if (pattern.Id == Global.GXType.PXSynchronization)
            {
                return Global.PXPattern.Synchronization;
            }
            else if (pattern.Id == Global.GXType.PXFlowController)
            {
                return Global.PXPattern.FlowController;
            }
            return Global.PXPattern.None;
        }
        #endregion

        #region FindAndReplace

        public static IEnumerable<Pair<PatternInstance, int>> FindInstances(PatternDefinition patternDefinition, SpecificationType specificationType, IEnumerable<Pair<string, string>> propertyPairValues, KBModel kbModel)
        {
            // Each name/value pair becomes an "Is Equal" condition, and no progress bar is used.
            return FindInstances(patternDefinition,specificationType,ConvertFindPairToTrio(propertyPairValues),null,kbModel);
        }

        private static IEnumerable<Trio<string, string, string>> ConvertFindPairToTrio(IEnumerable<Pair<string, string>> propertyPairValues)
        {
            // Lazy: each pair is converted only when FindInstances reads it, once for every
            // element tested.
            foreach (Pair<string, string> propertyPairValue in propertyPairValues)
            {
                yield return new Trio<string, string, string>(propertyPairValue.First, "Is Equal", propertyPairValue.Second);
            }
        }

        public static IEnumerable<Pair<PatternInstance, int>> FindInstances(PatternDefinition patternDefinition, SpecificationType specificationType, IEnumerable<Trio<string, string, string>> propertyValues, ProgressBar progressBar, KBModel kbModel)
        {
            // This is an iterator, so nothing runs, not even the wait cursor, until the caller
            // starts enumerating; the cursor returns to Default after the last instance has been
            // read.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            IEnumerable instances = PatternInstance.GetInstances(kbModel, patternDefinition);
            //First calculates the count of nodes
            int instancesCount = 0;
            // With a progress bar, the instances are enumerated twice: once to count them for
            // Maximum, and once to scan them.
            if (progressBar != null)
            {
                IEnumerator instancesEnumerator = instances.GetEnumerator();
                while (instancesEnumerator.MoveNext())
                {
                    PatternInstance instance = (PatternInstance)instancesEnumerator.Current;
                    instancesCount++;
                }
                progressBar.Minimum = 0;
                progressBar.Maximum = instancesCount;
                progressBar.Value = 0;
            }
            foreach (PatternInstance instance in instances)
            {
                if (progressBar != null)
                {
                    progressBar.Value += 1;
                }
                int issuesOnInstance = 0;
                // Every element of the instance is tested. The count for an instance is the number
                // of elements of the given specification type that satisfy all conditions, and
                // instances with no match are not yielded. An empty condition list matches every
                // element of that type.
                foreach(PatternInstanceElement element in instance.PatternPart.SelectElements("//*"))
                {
                    if (element.Specification == specificationType)
                    {
                        bool isCorrectSpec = true;
                        foreach (var propertyValue in propertyValues)
                        {
                            if (!CheckCoincidence(element, propertyValue))
                            {
                                isCorrectSpec = false;
                                break;
                            }
                        }
                        if (isCorrectSpec)
                        {
                            issuesOnInstance++;
                        }
                    }
                }
                if (issuesOnInstance > 0)
                {
                    yield return new Pair<PatternInstance, int>(instance, issuesOnInstance);
                }

            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private static bool CheckCoincidence(PatternInstanceElement patternInstanceElement, Trio<String, String, String> propertyValue)
        {
            // propertyValue is (attribute name, operator, value). When the attribute holds a KB
            // object, most operators compare its Name; otherwise they compare ToString(). An
            // operator not listed never matches. ("themeClass", "Starts With", "Grid") matches an
            // element whose themeClass is "GridAttribute".
            Boolean shouldReplace = false;
            KBObject kbObject;
            switch (propertyValue.Second)
            {
                // Empty means a missing attribute or one whose text is "".
                case "Is Empty":
                    if ((patternInstanceElement.Attributes[propertyValue.First] == null) ||
                        (patternInstanceElement.Attributes[propertyValue.First].ToString() == string.Empty))
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Not Empty":
                    if ((patternInstanceElement.Attributes[propertyValue.First] != null) &&
                        (patternInstanceElement.Attributes[propertyValue.First].ToString() != string.Empty))
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Is Equal":
                    if (patternInstanceElement.Attributes[propertyValue.First] != null)
                    {
                        if (patternInstanceElement.Attributes[propertyValue.First] is KBObject)
                        {
                            kbObject = (KBObject)patternInstanceElement.Attributes[propertyValue.First];
                            if (kbObject.Name == propertyValue.Third)
                            {
                                shouldReplace = true;
                            }
                        }
                        else if (patternInstanceElement.Attributes[propertyValue.First].ToString() ==
                            propertyValue.Third)
                        {
                            shouldReplace = true;
                        }
                    }
                    break;
                // A missing attribute counts as not equal.
                case "Not Equal":
                    if (patternInstanceElement.Attributes[propertyValue.First] == null)
                    {
                        shouldReplace = true;
                    }
                    else if (patternInstanceElement.Attributes[propertyValue.First].ToString() !=
                        propertyValue.Third)
                    {
                        shouldReplace = true;
                    }
                    break;
                // A case-sensitive substring test on the object's name or the attribute's text; a
                // missing attribute never matches.
                case "Has":
                    if (patternInstanceElement.Attributes[propertyValue.First] is KBObject)
                    {
                        kbObject = (KBObject)patternInstanceElement.Attributes[propertyValue.First];
                        if (kbObject.Name.IndexOf(propertyValue.Third) != -1)
                        {
                            shouldReplace = true;
                        }
                    }
                    else if (patternInstanceElement.Attributes[propertyValue.First] != null &&
                        patternInstanceElement.Attributes[propertyValue.First].ToString() != null && 
                        patternInstanceElement.Attributes[propertyValue.First].ToString().IndexOf(propertyValue.Third) != -1)
                    {
                        shouldReplace = true;
                    }
                    break;
                // The negation: a missing attribute counts as not containing the value.
                case "Not Has":
                    if (patternInstanceElement.Attributes[propertyValue.First] is KBObject)
                    {
                        kbObject = (KBObject)patternInstanceElement.Attributes[propertyValue.First];
                        if (kbObject.Name.IndexOf(propertyValue.Third) == -1)
                        {
                            shouldReplace = true;
                        }
                    }
                    else
                    {
                        if (patternInstanceElement.Attributes[propertyValue.First] == null ||
                            patternInstanceElement.Attributes[propertyValue.First].ToString() == null)
                        {
                            shouldReplace = true;
                        }
                        else if (patternInstanceElement.Attributes[propertyValue.First].ToString().IndexOf(propertyValue.Third) == -1)
                        {
                            shouldReplace = true;
                        }
                    }
                    break;
                // A case-sensitive prefix test, with the same missing-attribute rule as Has.
                case "Starts With":
                    if (patternInstanceElement.Attributes[propertyValue.First] is KBObject)
                    {
                        kbObject = (KBObject)patternInstanceElement.Attributes[propertyValue.First];
                        if (kbObject.Name.StartsWith(propertyValue.Third))
                        {
                            shouldReplace = true;
                        }
                    }
                    else if (patternInstanceElement.Attributes[propertyValue.First] != null &&
                        patternInstanceElement.Attributes[propertyValue.First].ToString() != null && 
                        patternInstanceElement.Attributes[propertyValue.First].ToString().StartsWith(propertyValue.Third))
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Not Starts With":
                    if (patternInstanceElement.Attributes[propertyValue.First] is KBObject)
                    {
                        kbObject = (KBObject)patternInstanceElement.Attributes[propertyValue.First];
                        if (!kbObject.Name.StartsWith(propertyValue.Third))
                        {
                            shouldReplace = true;
                        }
                    }
                    else
                    {
                        if (patternInstanceElement.Attributes[propertyValue.First] == null ||
                            patternInstanceElement.Attributes[propertyValue.First].ToString() == null)
                        {
                            shouldReplace = true;
                        }
                        else if (!patternInstanceElement.Attributes[propertyValue.First].ToString().StartsWith(propertyValue.Third))
                        {
                            shouldReplace = true;
                        }
                    }
                    break;
				// Node conditions take an element name and lower-case its first letter, so "Tab"
				// looks for "tab". The parent walk includes the element itself and stops at the
				// instance root.
				case "Has Parent Node":
                    if (Global.HasParentInstanceElement(patternInstanceElement, Global.FirstCharToLower(propertyValue.Third)))
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Not Has Parent Node":
                    if (!Global.HasParentInstanceElement(patternInstanceElement, Global.FirstCharToLower(propertyValue.Third)))
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Has Child Node":
                    if (patternInstanceElement.SelectElements("*//" + Global.FirstCharToLower(propertyValue.Third)).Count > 0 ||
                        patternInstanceElement.SelectElements(Global.FirstCharToLower(propertyValue.Third)).Count > 0)
                    {
                        shouldReplace = true;
                    }
                    break;
                case "Not Has Child Node":
                    if (patternInstanceElement.SelectElements("*//" + Global.FirstCharToLower(propertyValue.Third)).Count == 0 &&
                        patternInstanceElement.SelectElements(Global.FirstCharToLower(propertyValue.Third)).Count == 0)
                    {
                        shouldReplace = true;
                    }
                    break;
            }
            return shouldReplace;
        }

        public static IEnumerable<Object> EnumerablePairFirstToEnumerable(IEnumerable<Pair<Object, Object>> enumerable)
        {
            // Lazily yields the First value of each pair.
            foreach (Pair<Object, Object> pair in enumerable)
            {
                yield return pair.First;
            }
        }
        /// <summary>
        /// Replace the value specified by the user in matching instances.
        /// </summary>
        /// <param name="instances">Instances to replace</param>
        /// <param name="specificationType">Type of the specification</param>
        /// <param name="propertyValues">Property value requirements</param>
        /// <param name="replaceSpecificationAttribute">Attribute to replace the value</param>
        /// <param name="replaceAttributeValue">Value to replace</param>
        /// <param name="kbModel">KBModel</param>
        /// <returns></returns>
        public static int ReplaceInstances(IEnumerable<PatternInstance> instances, SpecificationType specificationType, 
            IEnumerable<Trio<String, String, String>> propertyValues, SpecificationAttribute replaceSpecificationAttribute, String replaceAttributeValue, KBModel kbModel)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            object replaceAttributeTrueValue = replaceAttributeValue;
            // For an attribute whose type starts with "reference", in any case, the text is first
            // resolved to a KB object through GetKBObject. Other types receive the string as it
            // is.
            if (replaceSpecificationAttribute.Type.ToLower().StartsWith("reference"))
            {
                replaceAttributeTrueValue = Global.GetKBObject(replaceAttributeValue, kbModel);
            }
            // When the reference cannot be resolved, a message box is shown and 0 is returned, and
            // no instance is changed.
            if (replaceAttributeTrueValue != null)
            {
                return ReplaceInstances(instances, specificationType, propertyValues, replaceSpecificationAttribute.Name, replaceAttributeTrueValue, kbModel);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Invalid Value to replace.");
                return 0;
            }
        }

        /// <summary>
        /// Replace the value specified by the user in matching instances.
        /// </summary>
        /// <param name="instances">Instances to replace</param>
        /// <param name="specificationType">Type of the specification</param>
        /// <param name="propertyValues">Property value requirements</param>
        /// <param name="replaceAttributeName">Name of the attribute to replace</param>
        /// <param name="replaceAttributeValue">Value to replace</param>
        /// <param name="kbModel">KBModel</param>
        /// <returns></returns>
        public static int ReplaceInstances(IEnumerable<PatternInstance> instances, SpecificationType specificationType,
            IEnumerable<Trio<String, String, String>> propertyValues, String replaceAttributeName, Object replaceAttributeValue, KBModel kbModel)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            int issuesReplaced = 0;
            // Unlike FindInstances this runs at once, not lazily, and uses the same matching: all
            // conditions must pass for an element of the given specification type.
            foreach (PatternInstance instance in instances)
            {
                int issuesOnInstance = 0;
                foreach(PatternInstanceElement element in instance.PatternPart.SelectElements("//*"))
                {
                    if (element.Specification == specificationType)
                    {
                        bool isCorrectSpec = true;
                        foreach (var propertyValue in propertyValues)
                        {
                            if (!CheckCoincidence(element, propertyValue))
                            {
                                isCorrectSpec = false;
                                break;
                            }
                        }
                        if (isCorrectSpec)
                        {
                            issuesOnInstance++;
                            // Every matching element in the instance gets the new value, not just
                            // the first one.
                            element.Attributes[replaceAttributeName] = replaceAttributeValue;
                        }
                    }
                }
                // An instance is saved once, and only if at least one element changed. The return
                // value is the total number of changed elements over all instances.
                if (issuesOnInstance > 0)
                {
                    instance.Save();
                    issuesReplaced += issuesOnInstance;
                }

            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return issuesReplaced;
        }

        public static String AttributePrettyName(SpecificationAttribute specificationAttribute)
        {
            // The display name wins. Otherwise the internal name is spaced out: "labelThemeClass"
            // gives "Label Theme Class".
            if (specificationAttribute.DisplayName != String.Empty)
            {
                return specificationAttribute.DisplayName;
            }
            return PrettyName(specificationAttribute.Name);
        }
        #endregion

        #region GenexusObject

        public static KBObject GetKBObject(String gxObject, KBModel model)
        {
            KBObject kbObject = null;
            // Tries object kinds in a fixed order and returns the first match, so a name shared by
            // several kinds resolves to the earliest: web panel, procedure, transaction, report,
            // SDT, attribute, image, domain, data provider, data selector, data view, work panel,
            // diagram, table, theme. Kinds kept in modules use the name parsed from "Module.Name";
            // attributes, images, domains, tables and themes use the raw string. A null name gives
            // null.
            if (gxObject != null)
            {
                QualifiedName qualifiedName = Global.KBQualifiedName(gxObject);
                kbObject = WebPanel.Get(model, qualifiedName);
                if (kbObject == null)
                {
                    kbObject = Procedure.Get(model, qualifiedName);
                    if (kbObject == null)
                    {
                        kbObject = Transaction.Get(model, qualifiedName);
                        if (kbObject == null)
                        {
                            kbObject = Report.Get(model, qualifiedName);
                            if (kbObject == null)
                            {
                                kbObject = SDT.Get(model, qualifiedName);
                                if (kbObject == null)
                                {
                                    kbObject = Artech.Genexus.Common.Objects.Attribute.Get(model, gxObject);
                                    if (kbObject == null)
                                    {
                                        kbObject = Artech.Genexus.Common.Objects.Image.Get(model, gxObject);
                                        if (kbObject == null)
                                        {
                                            kbObject = Artech.Genexus.Common.Objects.Domain.Get(model, gxObject);
                                            if (kbObject == null)
                                            {
                                                kbObject = Artech.Genexus.Common.Objects.DataProvider.Get(model, qualifiedName);
                                                if (kbObject == null)
                                                {
                                                    kbObject = Artech.Genexus.Common.Objects.DataSelector.Get(model, qualifiedName);
                                                    if (kbObject == null)
                                                    {
                                                        kbObject = Artech.Genexus.Common.Objects.DataView.Get(model, qualifiedName);
                                                        if (kbObject == null)
                                                        {
                                                            kbObject = Artech.Genexus.Common.Objects.WorkPanel.Get(model, qualifiedName);
                                                            if (kbObject == null)
                                                            {
                                                                kbObject = Artech.Genexus.Common.Objects.Diagram.Get(model, qualifiedName);
                                                                if (kbObject == null)
                                                                {
                                                                    kbObject = Artech.Genexus.Common.Objects.Table.Get(model, gxObject);
                                                                    if (kbObject == null)
                                                                    {
                                                                        kbObject = Artech.Genexus.Common.Objects.Theme.Get(model, gxObject);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return kbObject;
        }

        public static Guid GetKBObjectType(String gxObject, KBModel model)
        {
            // An unresolved name gives the empty Guid from GXType.
            KBObject kbObject = GetKBObject(gxObject, model);
            if (kbObject != null)
            {
                return kbObject.Type;
            }
            return Global.GXType.Empty;
        }

        /// <summary>
        /// Retreive the action Object of a action.
        /// </summary>
        /// <param name="baseElement">Base element for the method. (NodeName = "action")</param>
        /// <returns></returns>
        public static KBObject GetActionObject(PatternInstanceElement baseElement)
        {
            String callType = (String)baseElement.Attributes["callType"];
            // An action whose call type is "<default>" takes it from its grandparent element.
            if (callType == "<default>")
            {
                callType = (String)baseElement.Parent.Parent.Attributes["callType"];
            }
            KBObject objectAction = null;
            // Call, Link, Prompt and Client Text Print read gxObject, and External Link reads
            // externalObject. Other call types, Submit included, return null.
            if (callType == "Call" || callType == "Link" || callType == "Prompt" || callType == "Client Text Print")
            {
                objectAction = (KBObject)baseElement.Attributes["gxObject"];
            }
            else if (callType == "External Link")
            {
                objectAction = (KBObject)baseElement.Attributes["externalObject"];
            }
            return objectAction;
        }

        /// <summary>
        /// Retreive the prompt Object of a attrubute.
        /// </summary>
        /// <param name="baseElement">Base element for the prompt.</param>
        /// <returns></returns>
        public static KBObject GetPromptObject(PatternInstanceElement baseElement)
        {
            // The prompt object is read directly from gxObject, with no call-type check.
            return (KBObject)baseElement.Attributes["gxObject"];
        }

        public static Boolean CheckColumnsOrderSupport(String customRender)
        {
            Boolean gridExtensionSupportsColumnsOrder = false;
            // True only for the named grid extension control, and only when its registered
            // definition has a version that does not start with "1". If the control is not
            // registered the result is false.
            if (customRender == "gxui.GridExtension")
            {
                foreach (ControlDefinition ctrlDef in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
                {
                    if (ctrlDef.Name == "gxui.GridExtension")
                    {
                        if (ctrlDef.Version.StartsWith("1"))
                        {
                            break;
                        }
                        gridExtensionSupportsColumnsOrder = true;
                        break;
                    }
                }
            }
            return gridExtensionSupportsColumnsOrder;
        }

        public static String ParseJavascriptParameter(String parm, KBModel model)
        {
            String ret = "";
            String header;
            header = "\"document.forms\" + \"[\" + \"0\" + \"]\" + \".";
            // Variables and known KB attributes become a GeneXus string expression that joins the
            // form-field path with the control's InternalName: "&Id" gives "document.forms" + "["
            // + "0" + "]" + "." + &Id.InternalName. Any other value is passed through with its
            // double quotes turned into single quotes.
            if (parm.StartsWith("&"))
            {
                ret = header + "\" + " + parm + ".InternalName";
            }
            else
            {
                Artech.Genexus.Common.Objects.Attribute att = Artech.Genexus.Common.Objects.Attribute.Get(model, parm);
                if (att != null)
                {
                    ret = header + "\" + " + parm + ".InternalName";
                }
                else
                {
                    ret = parm.Replace("\"", "'");
                }
            }
            return ret;
        }
        #endregion

        #region Attribute
        /// <summary>
        /// Returns the value of the indicated attribute.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <param name="attribute">Attribute Name.</param>
        /// <returns></returns>
        public static string AttributeValue(this XmlNode node,
            string attribute)
        {
            // Extension method and the base of most readers in this class. A null node and a
            // missing attribute both give "", never null, so callers can compare directly with
            // string.Empty or "<default>".
            if (node != null)
            {
                if (node.Attributes[attribute] != null)
                {
                    return node.Attributes[attribute].Value;
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Returns the custom properties in XML format.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        public static String AttributeCustomProperties(XmlNode node, String controlName)
        {
            // Collects the properties with the Smart Device rules, which keep full property names
            // and raw values. It writes them as Properties/Property/Name/Value XML and runs the
            // whole string through Escape. With no matching properties it returns an escaped empty
            // Properties element.
            String returnValue = "<Properties>";
            Dictionary<String, Object> properties = new Dictionary<string, object>();
            Global.AttributeCustomProperties(node, controlName, properties, Global.Platform.SmartDevice);
            if (properties.Count > 0)
            {
                foreach (KeyValuePair<String, Object> pair in properties)
                {
                    returnValue += "<Property><Name>" + pair.Key + "</Name><Value>" + pair.Value + "</Value></Property>";
                }
            }
            returnValue += "</Properties>";
            return Escape(returnValue);
        }

        /// <summary>
        /// Gets custom properties
        /// </summary>
        /// <param name="node"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        public static void AttributeCustomProperties(XmlNode node, String controlName, Dictionary<String, Object> properties, Global.Platform platform)
        {
            // The node's custom-properties attribute holds an XML document of Property elements,
            // each with Name and Value. Only names that start with controlName are taken.
            // Duplicate names make Dictionary.Add throw.
            if (AttributeValue(node, "PATTERN_ELEMENT_CUSTOM_PROPERTIES") != string.Empty)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(AttributeValue(node, "PATTERN_ELEMENT_CUSTOM_PROPERTIES"));
                XmlNode propertiesNode = xmlDocument.SelectSingleNode("Properties");
                foreach (XmlNode property in propertiesNode.ChildNodes)
                {
                    XmlNode name = property.SelectSingleNode("Name");
                    if (name.InnerText.StartsWith(controlName))
                    {
                        XmlNode value = property.SelectSingleNode("Value");
                        // Smart Device keeps the full name and the raw value. Other platforms
                        // remove controlName plus one separator character, so "Editor_Skin" under
                        // control "Editor" becomes "Skin". They also map the trimmed value through
                        // the exception table and drop empty results.
                        if (platform == Global.Platform.SmartDevice)
                        {
                            properties.Add(name.InnerText, value.InnerText);
                        }
                        else
                        {
                            String propertyName = name.InnerText.Substring(controlName.Length + 1);
                            String propertyValue = GetUserControlPropertyValue(name.InnerText, value.InnerText.Trim());
                            if (propertyValue != String.Empty)
                            {
                                properties.Add(propertyName, propertyValue);
                            }
                        }
                    }
                }
            }
        }

        private static String GetUserControlPropertyValue(String propertyName, String originalValue)
        {
            // Entries are checked in table order by full property name. An exact value match, or
            // an entry whose match value is empty (which matches any value), returns the
            // replacement. Otherwise the original value is kept.
            ArrayList exeptions = GetUserControlExeptionValues();
            foreach (String[] exeption in exeptions)
            {
                if (propertyName == exeption[0])
                {
                    if (originalValue == exeption[1] || exeption[1] == String.Empty)
                    {
                        return exeption[2];
                    }
                }
            }
            return originalValue;
        }

        private static ArrayList GetUserControlExeptionValues()
        {
            // Each row is {full property name, value to match, replacement}. The skin rows map
            // lowercase names to display names ("silver" becomes "Silver"). The last row maps any
            // value to "", so the caller drops that property. A new table is built on every call.
            ArrayList exeptions = new ArrayList();
            exeptions.Add(new String[] { "FCKEditor_Skin", "default", "Default" });
            exeptions.Add(new String[] { "FCKEditor_Skin", "office2003", "Office 2003" });
            exeptions.Add(new String[] { "FCKEditor_Skin", "silver", "Silver" });
            exeptions.Add(new String[] { "FCKEditor_JsSupportFiles", "", "" });
            return exeptions;
        }

        public static void SetAttributeValue(XmlNode node, String attribute, String value)
        {
            // A null node is ignored. A new attribute is created through the node's OwnerDocument,
            // so the node must belong to a document.
            if (node != null)
            { // Si no lo encuentro lo agrego.
                if (node.Attributes[attribute] != null)
                {
                    node.Attributes[attribute].Value = value;
                }
                else
                {
                    XmlAttribute newAtt;
                    newAtt = node.OwnerDocument.CreateAttribute(attribute);
                    newAtt.Value = value;
                    node.Attributes.Append(newAtt);
                }
            }
        }

        /// <summary>
        /// Returns the name of the node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns>Returns an string with the name of the node.</returns>
        public static String NodeName(this XmlNode node)
        {
            // Extension method: the name attribute, or "" when it is missing or the node is null.
            return AttributeValue(node, "name");
        }

        /// <summary>
        /// Returns the description of the node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns>Returns an string with the description of the node.</returns>
        public static String NodeDescription(XmlNode node)
        {
            return AttributeValue(node, "description");
        }

        /// <summary>
        /// Returns the descriptionTop of the node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns>Returns an string with the descriptionTop of the node.</returns>
        public static String NodeDescriptionTop(XmlNode node)
        {
            return AttributeValue(node, "descriptionTop");
        }

        /// <summary>
        /// Returns the descriptionPosition of the node taking into account the configuration.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <returns>Returns an string with the descriptionPosition of the node.</returns>
        public static String NodeDescriptionPosition(XmlNode node, XmlNode mainNode)
        {
            string description;
            // "<default>" is resolved in two steps, first from the main node and then from the
            // form setting. An empty value is not treated as the default and is returned as it is.
            description = AttributeValue(node, "descriptionPosition");
            if (description == "<default>")
            {
                description = AttributeValue(mainNode, "descriptionPosition");
            }
            if (description == "<default>")
            {
                description = GlobalConfigGeneral.Config.Form("DescriptionPosition");
            }
            return description;
        }

        public static String ComboActionsDescriptionPosition(XmlNode node)
        {
            // A single resolution step: "<default>" goes straight to the form setting.
            String descriptionPosition = AttributeValue(node, "descriptionPosition");
            if (descriptionPosition == "<default>")
            {
                descriptionPosition = GlobalConfigGeneral.Config.Form("ComboActionsDescriptionPosition");
            }
            return descriptionPosition;
        }

        /// <summary>
        /// Returns ControlType of the Node.
        /// </summary>
        /// <param name="node">XmlNode.</param>
        /// <param name="kbModel">KBModel.</param>
        /// <returns>Returns an ControlType with the type of the node.</returns>
        public static ControlType NodeControlType(XmlNode node, KBModel kbModel)
        {
            // An explicit controlInfo child wins. Without one, attributes use the KB attribute's
            // control type and everything else uses the variable rules.
            if (node.SelectSingleNode("controlInfo") != null)
            {
                ControlInfo control;
                control = new ControlInfo(node);
                return control.ParseControlType();
            }
            else if (node.Name == "attribute")
            {
                return ControlInfo.AttributeControlType(NodeName(node), kbModel);
            }
            return ControlInfo.VariableNodeControlType(node, kbModel);
        }
        #endregion

        #region Validations

        public static Boolean IsNumeric(String text)
        {
            // Accepts text that Int32.Parse reads after trimming, such as " 42 " or "-7". Decimals
            // such as "1.5" give false. The "0" case returns before any parsing.
            if (text.Trim() == "0")
            {
                return true;
            }
            try
            {
                Int32 i;
                i = Int32.Parse(text.Trim());
            }
            catch(FormatException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if the number specified is odd.
        /// </summary>
        /// <param name="value">Int32 value to be validated.</param>
        /// <returns></returns>
        public static Boolean IsOdd(Int32 value)
        {
            // value % 2 is -1 for negative odd numbers in C#, so the test is written as "not even"
            // and also works for negatives.
            return !(value % 2 == 0);
        }

        #endregion

        #region Templating
        public static void AppendTemplateOutput(StringBuilder stringBuilder, String patternBasePath, String templateName, GeneratorParameters parameters)
        {
            // Adds ".dll" unless the name already ends with it, in any case. The template is
            // loaded from the Templates folder under patternBasePath: base path plus "Grid" gives
            // <base>\Templates\Grid.dll.
            if (!templateName.ToLower().EndsWith(".dll"))
            {
                templateName += ".dll";
            }
            String templatesPath = Path.Combine(patternBasePath, "Templates");
            String templatePath = Path.Combine(templatesPath, templateName);
            List<String> errorList;
            String str = Generator.GenerateToString(templatePath, parameters,out errorList);
            // Any generator error aborts with all messages joined without a separator. On success
            // the output is appended to the caller's builder.
            if (errorList.Count > 0)
            {
                throw new Artech.Packages.Patterns.PatternApplicationException(String.Format("Errors ocurred processing '{0}' dkt: {1}", templateName, String.Join(string.Empty, errorList.ToArray())));
            }
            stringBuilder.Append(str);
        }
        #endregion 

        public static String GetLayoutAttributes(XmlNode layoutNode)
        {
            // Uses "View" as the layout type when the node has none.
            return GetLayoutAttributes(layoutNode, "View");
        }


        public static String GetLayoutAttributes(XmlNode layoutNode, String defaultType)
        {
            // Builds XML attribute text. Type is always present and falls back to defaultType when
            // empty. Platform is added unless it is "Smart Device", so an empty platform still
            // gives Platform="". Orientation is added unless it is "Any Orientation". Platform
            // "Smart Device", orientation "Landscape" and an empty type give Type="View"
            // Orientation="Landscape".
            String platform = AttributeValue(layoutNode, "platform");
            String type = AttributeValue(layoutNode, "type");
            String orientation = AttributeValue(layoutNode, "orientation");
            String resultPlatform = "";
            if (platform != "Smart Device")
            {
                resultPlatform = " Platform=\"" + Escape(platform) + "\""; 
            }
            String resultOrientation = "";
            if (orientation != "Any Orientation")
            {
                resultOrientation = " Orientation=\"" + orientation + "\"";
            }
            if (type == string.Empty)
            {
                type = defaultType;
            }
            String resultType = "Type=\"" + type + "\"";
            return resultType + resultPlatform + resultOrientation;
        }

        public static ArrayList GetValidPlatforms(String platform)
        {
            ArrayList returnValue = new ArrayList();
            // Returns the Name of each node in the configured precedence list for the platform, in
            // configuration order.
            foreach (XmlNode platformNode in GlobalConfigGeneral.Config.GetPlatformPrecedences(platform))
            {
                returnValue.Add(platformNode.SelectSingleNode("Name").InnerText);
            }
            return returnValue;
        }

        public static ArrayList GetValidOrientations(String orientation)
        {
            ArrayList returnValue = new ArrayList();
            // The given orientation comes first, followed by "Any Orientation" as a fallback,
            // unless the given one already is "Any Orientation".
            returnValue.Add(orientation);
            if (orientation != "Any Orientation")
            {
                returnValue.Add("Any Orientation");
            }
            return returnValue;
        }

        public static String ConvertDictionaryToSDProperties(Dictionary<String, Object> dictionary)
        {
            // The same Properties XML shape as AttributeCustomProperties, but not escaped. A null
            // dictionary gives an empty Properties element.
            string returnValue = "<Properties>";
            if (dictionary != null)
            {
                foreach (KeyValuePair<String, Object> pair in dictionary)
                {
                    returnValue += "<Property><Name>" + pair.Key + "</Name><Value>" + pair.Value.ToString() + "</Value></Property>";
                }
            }
            returnValue += "</Properties>";
            return returnValue;
        }

        public static Boolean IsGXAction(String name, Global.Platform platform)
        {
            // Only "enter" on the Web platform counts; every other name, "cancel" included, gives
            // false. The match ignores case.
            switch (name.ToLower())
            {
                case "enter":
                    if (platform == Global.Platform.Web)
                    {
                        return true;
                    }
                    return false;
                case "cancel":
                    return false;
                default:
                    return false;
            }
        }

        public static Boolean IsStandardAction(String name)
        {
            // "enter" counts here on any platform, and the predefined names are checked next.
            switch (name.ToLower())
            {
                case "enter":
                    return true;
                default:
                    return IsStandardPredefinedAction(name);
            }
        }

        public static Boolean IsStandardPredefinedAction(String name)
        {
            // Only "cancel" and "stop", ignoring case.
            switch (name.ToLower())
            {
                case "cancel":
                    return true;
                case "stop":
                    return true;
                default:
                    return false;
            }
        }

        public static ArrayList GetRegions()
        {
            // A fixed order, North, West, Center, East, South, in a new list on each call, so
            // callers may change the list they get.
            ArrayList list = new ArrayList();
            list.Add("North");
            list.Add("West");
            list.Add("Center");
            list.Add("East");
            list.Add("South");
            return list;
        }

        public static XmlNode GetRegion(XmlNode formElement, String region)
        {
            // Looks only at direct region children and returns the first whose name matches
            // exactly.
            foreach (XmlNode node in formElement.SelectNodes("region"))
            {
                if (NodeName(node) == region)
                {
                    return node;
                }
            }
            return null;
        }

        public static XmlNodeList GetRegionChilds(XmlNode formElement, String region)
        {
            // Null when the region is absent, so callers must check before enumerating.
            XmlNode node = GetRegion(formElement, region);
            return node != null ? node.ChildNodes : null;
        }

        public static String GetRegionProperties(XmlNode formElement, String region)
        {
            string regionProperties;
            regionProperties = "";
            XmlNode regionNode;
            regionNode = GetRegion(formElement, region);
            // A present region gives <Region>Hidden="False" followed by one setting per XML
            // attribute, skipping "name". Each is named after the region plus the attribute with
            // its first letter in upper case.
            if (regionNode != null)
            {
                regionProperties = regionProperties + " " + region + "Hidden=\"False\"";
                foreach (XmlAttribute att in regionNode.Attributes)
                {
                    regionProperties += " ";
                    string newAtt;
                    newAtt = "";
                    string widthResult;
                    if (att.Name != "name" && att.Name.IndexOf("size") == -1 && att.Name.IndexOf("Size") == -1)
                    {
                        newAtt = region + att.Name.Substring(0, 1).ToUpper() + att.Name.Substring(1);
                    }
                    else if (att.Name.IndexOf("size") != -1 || att.Name.IndexOf("Size") != -1)
                    {
                        string sizeType;
                        if (region == "North" || region == "South")
                        {
                            sizeType = "Height";
                        }
                        else
                        {
                            sizeType = "Width";
                        }
                        widthResult = att.Name.Replace("size", sizeType);
                        widthResult = widthResult.Replace("Size", sizeType);
                        newAtt = region + widthResult.Substring(0, 1).ToUpper() + widthResult.Substring(1);
                    }
                    if (newAtt != string.Empty)
                    {
                        regionProperties = regionProperties + newAtt + "=\"" + AttributeValue(regionNode, att.Name) + "\"";
                    }
                }
            }
            else
            {
                // An absent region produces only its Hidden="True" setting.
                regionProperties = regionProperties + " " + region + "Hidden=\"True\"";
            }
            return regionProperties;
        }
        #region ENUMS

		/// <summary>
		/// A mutable holder with public fields. FindInstances returns pairs of (instance, number of
		/// matching elements).
		/// </summary>
		public class Pair<T, U>
		{
            public T First;
            public U Second;

            public Pair(T first, U second)
            {
            	First = first;
            	Second = second;
            }

		}

		/// <summary>
		/// A mutable three-field holder. The find and replace conditions use it as (attribute name,
		/// operator, value), and CheckCoincidence reads them in that order.
		/// </summary>
		public class Trio<T, U, V>
		{
            public T First;
            public U Second;
            public V Third;

            public Trio(T first, U second, V third)
            {
            	First = first;
            	Second = second;
            	Third = third;
            }

		}
		#endregion
    }
}
