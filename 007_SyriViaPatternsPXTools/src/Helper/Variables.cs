/*
 * Builds the GeneXus variable definitions that pattern-generated objects need. Every
 * StandardVariables overload ends in the three-argument form, which fills a new ObjectVariables
 * collection with fixed variables, context variables from Global and parameter variables, plus
 * window and optional GXFlow variables on Web. TransactionStandardVariables writes similar
 * variables straight into a Transaction. DefineCustomVariables walks "variable" XML nodes and
 * passes each one to DefineCustomVariable, which reads its domain, basedOn, SDT, externalObject or
 * dataType attributes, checks lengths through GetNodeDataTypeAndLengths and may rewrite the node's
 * name with an "&" prefix. ObjectVar, WindowTypeBlock and GXFlowBlock produce source text that
 * refers to the window variables declared here.
 */
using System;
using System.Globalization;
using System.Xml;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools.Editor;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Functions for Handle defined object variables in the editor
    /// </summary>
    public class Variables
    {
        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <returns></returns>
        public static ObjectVariables StandardVariables()
        {
            // Defaults are no parameter list, no GXFlow variables and the Web platform.
            return StandardVariables(null, false, Global.Platform.Web);

        }


        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <param name="includeGXFlowVariables"></param>
        /// <returns></returns>
        public static ObjectVariables StandardVariables(bool includeGXFlowVariables)
        {
            // Passes no parameter list and targets the Web platform.
            return StandardVariables(null, includeGXFlowVariables, Global.Platform.Web);
        }

        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <param name="includeGXFlowVariables"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        public static ObjectVariables StandardVariables(bool includeGXFlowVariables, Global.Platform platform)
        {
            // Passes no parameter list, so only the standard and context variables are defined.
            return StandardVariables(null, includeGXFlowVariables, platform);
        }

        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <param name="parm"></param>
        /// <returns></returns>
        public static ObjectVariables StandardVariables(ParameterList parm)
        {
            // Adds the parameter variables, without GXFlow variables, for the Web platform.
            return StandardVariables(parm, false, Global.Platform.Web);
        }


        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <param name="parm"></param>
        /// <param name="includeGXFlowVariables"></param>
        /// <returns></returns>
        public static ObjectVariables StandardVariables(ParameterList parm, bool includeGXFlowVariables)
        {
            // Targets the Web platform with the given parameter list and GXFlow flag.
            return StandardVariables(parm, includeGXFlowVariables, Global.Platform.Web);
        }


        /// <summary>
        /// Returns object variables that must exist in all objects.
        /// 
        /// You can override this method in your pattern to add more variables that 
        /// should always exist.
        /// </summary>
        /// <returns></returns>
        public static ObjectVariables StandardVariables(ParameterList parm, bool includeGXFlowVariables, Global.Platform platform)
        {
            // Each call builds a new collection, so variables added by one caller never appear in
            // another caller's result.
            ObjectVariables vars = new ObjectVariables();

            // IsAuthorized and lEnabled are added on every platform. All later blocks guarded by a
            // platform test add variables only on Web.
            vars.AddBasedOnDomain("IsAuthorized", "Is Authorized", "Boolean");
            vars.AddBasedOnDomain("lEnabled", "Is Enabled", "Boolean");

            if (platform == Global.Platform.Web)
            {
                vars.AddBasedOnDomain("Link", "URL Link", "Links");
                // TempBoolean is declared as NUMERIC with length 1 and no decimals, not as a
                // Boolean domain.
                vars.AddCommon("TempBoolean", "Temp Boolean", eDBType.NUMERIC, 1, 0);
                vars.AddExtendedType("Window", "Window", ExtendedType.Window);
            }

            // Global supplies the context variables for the given platform. They are added after
            // the fixed variables and before the parameter variables.
            Global.DefineContextVariables(vars, platform);

            // A null parameter list is allowed and adds no parameter variables.
            if (parm != null)
                parm.DefineVariables(vars);

            if (platform == Global.Platform.Web)
            {
                vars.AddBasedOnDomain("Caller", "Caller Object", "ObjectName");
                // ObjectVar returns names with a leading "&". For example, ObjectVar("Self") gives
                // "&WindowSelf", so these window variables are added under their prefixed names,
                // while the other variables here use plain names.
                vars.AddBasedOnDomain(Variables.ObjectVar("Self"), "Window Self Indicator", "WindowType");
                vars.AddSDT(Variables.ObjectVar("WindowTypesValues"), "Window Types Values", "WindowTypesValues");
                vars.AddBasedOnDomain(Variables.ObjectVar("SelfEnumType"), "Window Self Enum Type", "WindowEnumType");
            }
            // PXToolsParameters is added on every platform, between the Web-only blocks.
            vars.AddSDT("PXToolsParameters", "PXTools Parameters", "PXToolsParametersSDT");

            if (platform == Global.Platform.Web)
            {
                vars.AddBasedOnDomain(Variables.ObjectVar("Modal"), "Window Next Modal Indicator", "WindowType");
                vars.AddBasedOnDomain("Script", "JavaScript Variable", "MaxMem");
                vars.AddBasedOnDomain("StringLength", "String Length", "VarLen");
                vars.AddBasedOnDomain("RunScripts", "JavaScript Variable", "MaxMem");
                vars.AddBasedOnDomain("RunScript", "Run JavaScript Variable", "MaxMem");
            }

            // GXFlow variables are added only when the platform is Web and includeGXFlowVariables
            // is true. On any other platform the flag has no effect.
            if (platform == Global.Platform.Web)
            {
                if (includeGXFlowVariables)
                {
                    vars.AddCommon("WFCalled", "WorkFlow Called", eDBType.BOOLEAN);
                    // The third argument names the external object type for each workflow
                    // variable: context, process instance, process definition and work item.
                    vars.AddExternalObject("WorkFlowContext", "WorkFlow Context", "WorkflowContext");
                    vars.AddExternalObject("ProcessInstance", "Process Instance", "WorkflowProcessInstance");
                    vars.AddExternalObject("Process", "Process", "WorkflowProcessDefinition");
                    vars.AddExternalObject("WorkItem", "Work Item", "WorkflowWorkitem");
                }
            }

            return vars;
        }

        /// <summary>
        /// Defines variables in the transaction.
        /// </summary>
        /// <param name="transaction">Active transaction in the IDE</param>
        /// <returns>A collection of variables created in the transaction by the method.</returns>
        public static ObjectVariables TransactionStandardVariables(Artech.Genexus.Common.Objects.Transaction transaction, bool includeGXFlowVariables, Global.Platform platform)
        {
            // Most variables here go straight into the transaction through TransactionVariables.
            // vars only gathers the context variables, and it is the collection this method
            // returns.
            ObjectVariables vars = new ObjectVariables();

            if (platform == Global.Platform.Web)
            {
                // On non-Web platforms none of these are added, including IsAuthorized and
                // lEnabled, which StandardVariables adds on every platform.
                TransactionVariables.AddDomainVariable(transaction, "IsAuthorized", "Boolean");
                TransactionVariables.AddDomainVariable(transaction, "lEnabled", "Boolean");
                TransactionVariables.AddDomainVariable(transaction, "Link", "Links");
                TransactionVariables.AddExtendedTypeVariable(transaction, "Window", "Window", ExtendedType.Window);
            }


            // Context variables are collected into vars on every platform. They are copied into
            // the transaction only on Web, by the ToTransaction call below.
            Global.DefineContextVariables(vars, platform);

            if (platform == Global.Platform.Web)
            {

                // Pushes the context variables gathered so far into the transaction before the
                // window variables are added.
                vars.ToTransaction(transaction);

                // Caller is based on the "Objetos" domain here, while StandardVariables bases it
                // on "ObjectName".
                TransactionVariables.AddDomainVariable(transaction, "Caller", "Objetos");
                // TransactionVariables receives names without the prefix, so the "&" that
                // ObjectVar prepends is stripped. "&WindowSelf" becomes "WindowSelf".
                TransactionVariables.AddDomainVariable(transaction, Variables.ObjectVar("Self").Replace("&", ""), "WindowType");
                TransactionVariables.AddSdtVariable(transaction, Variables.ObjectVar("WindowTypesValues").Replace("&", ""), "Window Types Values", "WindowTypesValues");
                TransactionVariables.AddDomainVariable(transaction, Variables.ObjectVar("SelfEnumType").Replace("&", ""), "WindowEnumType");

                // Here PXToolsParameters is added only on Web, while StandardVariables adds it on
                // every platform.
                TransactionVariables.AddSdtVariable(transaction, "PXToolsParameters", "PXTools Parameters", "PXToolsParametersSDT");

                TransactionVariables.AddDomainVariable(transaction, Variables.ObjectVar("Modal").Replace("&", ""), "WindowType");
                // Script and StringLength, which StandardVariables declares on Web, are not added
                // to transactions. Only the two run-script variables are added.
                TransactionVariables.AddDomainVariable(transaction, "RunScripts", "MaxMem");
                TransactionVariables.AddDomainVariable(transaction, "RunScript", "MaxMem");
            }
            if (platform == Global.Platform.Web)
            {
                if (includeGXFlowVariables)
                {
                    // The GXFlow rule matches StandardVariables: the platform must be Web and the
                    // flag must be set.
                    TransactionVariables.AddTypedVariable(transaction, "WFCalled", eDBType.BOOLEAN);
                    TransactionVariables.AddExternalObjectVariable(transaction, "WorkFlowContext", "WorkFlow Context", "WorkflowContext");
                    TransactionVariables.AddExternalObjectVariable(transaction, "ProcessInstance", "Process Instance", "WorkflowProcessInstance");
                    TransactionVariables.AddExternalObjectVariable(transaction, "Process", "Process", "WorkflowProcessDefinition");
                    TransactionVariables.AddExternalObjectVariable(transaction, "WorkItem", "Work Item", "WorkflowWorkitem");
                }
            }
            return vars;
        }

        /// <summary>
        /// Overload with default parameters
        /// </summary>
        /// <param name="objNode"></param>
        /// <param name="panelName"></param>
        /// <returns></returns>
        public static bool DefineCustomVariables(XmlNode objNode, string panelName, ObjectVariables vars)
        {
            // Passes no exception nodes, so every matching variable node is evaluated.
            return DefineCustomVariables(objNode, panelName, null, vars);
        }

        /// <summary>
        /// Overload with default parameters.
        /// </summary>
        /// <param name="objNode"></param>
        /// <param name="panelName"></param>
        /// <param name="exceptionNodes"></param>
        /// <returns></returns>
        public static bool DefineCustomVariables(XmlNode objNode, string panelName, string[] exceptionNodes, ObjectVariables vars)
        {
            return DefineCustomVariables(objNode, panelName, exceptionNodes, "*//variable", "", true, vars);
        }


        /// <summary>
        /// Define custom variables used in the editor.
        /// </summary>
        /// <param name="objNode">Node to start the search for source edit="&quot;...&quot;" variables</param>
        /// <param name="panelName">Current pattern part name</param>
        /// <param name="exceptionNodes">Nodes to exclude when searching for variables</param>
        /// <returns></returns>
        public static bool DefineCustomVariables(XmlNode objNode, string panelName, string[] exceptionNodes, string XmlPath, string suffixName, bool updateNodeName, ObjectVariables vars)
        {
            // Returns true if at least one node produced a new variable. Skipped nodes and
            // duplicates do not set it.
            bool variableCreated = false;
            bool variableCreatedInNode;

            bool evaluatedNode;
            // Nodes are processed in document order. When two nodes give the same name, the first
            // defines the variable and the later one only triggers the duplicate warning in
            // DefineCustomVariable.
            foreach (XmlNode node in objNode.SelectNodes(XmlPath))
            {
                evaluatedNode = true;
                // A null exceptionNodes array excludes nothing. Otherwise a node is skipped as
                // soon as Global.HasParentNode reports it under any listed entry.
                if (exceptionNodes != null)
                {
                    foreach (string exceptionNode in exceptionNodes)
                    {
                        if (Global.HasParentNode(node, exceptionNode))
                        {
                            evaluatedNode = false;
                            break;
                        }
                    }
                }
                if (evaluatedNode)
                {
                    // The variable name is Global.NodeName(node) followed by suffixName. For
                    // example, a node name "Code" with suffix "2" gives "Code2".
                    variableCreatedInNode = DefineCustomVariable(node, Global.NodeName(node) + suffixName, panelName, updateNodeName, vars);
                    if (variableCreatedInNode)
                        variableCreated = true;
                }
            }
            return variableCreated;
        }

        /// <summary>
        /// Define custom variables used in the transaction editor.
        /// </summary>
        /// <param name="mainNode">Node where to start the search for variables</param>
        public static void DefineTransactionCustomVariables(XmlNode mainNode, PromptLists promptLists, CustomVariables aVars)
        {
            // A null mainNode adds nothing, and the prompt list variables are then not listed
            // either.
            if (mainNode != null)
            {
                string varName;
                CustomVariable varDef;

                foreach (XmlNode node in mainNode.SelectNodes("*//variable"))
                {

                    // A leading "&" is removed so the stored name is plain. For example, "&Code"
                    // becomes "Code".
                    varName = Global.NodeName(node);
                    if (varName.StartsWith("&"))
                        varName = varName.Substring(1);

                    // Each match is added without first checking aVars for an existing name. The
                    // node is kept with the variable.
                    varDef = new CustomVariable(varName, node);
                    aVars.Add(varDef);
                }
                //----------------------------------------------------------------
                // Search for Prompt variables
                //----------------------------------------------------------------
                promptLists.ListVariablesName(aVars);
                //----------------------------------------------------------------
            }
        }

        /// <summary>
        /// Create XML definition of custom variables in the Transaction editor.
        /// </summary>
        /// <param name="layoutNode">container node with variables of the layout</param>
        /// <param name="promptLists">containers with variables in prompt lists and lookups</param>
        /// <param name="oDefinedVars">variables defined in the Transaction mainXML</param>
        /// <param name="oNewVars">returns a collection of new variables created</param>
        /// <returns>XML definition of the custom variables for list in XML Properties</returns>
        public static String GenerateTransactionCustomVariables(XmlNode layoutNode, PromptLists promptLists, CustomVariables oDefinedVars, out CustomVariables oNewVars)
        {
            string CustomVars = "";

            // array with new variables created
            oNewVars = new CustomVariables();
            // oNewVars starts with every defined variable. It then gains each layout or prompt
            // variable that oDefinedVars lacks, so it ends up holding the merged set.
            foreach (CustomVariable v in oDefinedVars)
            {
                oNewVars.Add(v);
            }
            //--------------------------------

            // variables whose XML definition will be returned
            ObjectVariables vars = new ObjectVariables();

            // Without a layout node, only prompt variables are processed.
            if (layoutNode != null)
            {
                bool variableExists;
                string suggestedName;
                foreach (XmlNode node in layoutNode.SelectNodes("*//variable"))

                {
                    // An existing variable is emitted under the name that
                    // oDefinedVars.GetOriginalName returns. A new one keeps the node's name.
                    variableExists = oDefinedVars.Contains(Global.NodeName(node));
                    suggestedName = Global.NodeName(node);

                    if (!variableExists)
                    {
                        // New layout variables are recorded by name only, without their XML node.
                        oNewVars.Add(new CustomVariable(suggestedName));
                    }
                    else
                        suggestedName = oDefinedVars.GetOriginalName(Global.NodeName(node));


                    // The four-argument overload rewrites node names with the "&" prefix. It also
                    // shows "Transaction" as the object name in duplicate warnings.
                    Variables.DefineCustomVariable(node, suggestedName, "Transaction", vars);
                }
            }

            // Process Prompt variables
            CustomVariables promptVars = new CustomVariables();
            // Prompt variables are gathered into a separate collection so each one can be checked
            // against oDefinedVars.
            promptLists.ListVariablesName(promptVars);

            foreach (CustomVariable v in promptVars)
            {
                bool variableExists;
                string suggestedName;

                // Contains is called here with the CustomVariable itself, not with a name string.
                variableExists = oDefinedVars.Contains(v);
                suggestedName = v.Name;

                if (!variableExists)
                {
                    oNewVars.Add(v);
                }
                else
                {
                    oDefinedVars.GetOriginalName(v.Name);
                }
                // Each prompt variable, new or existing, is emitted under v.Name as an IMAGE
                // variable with an empty description.
                vars.AddCommon(v.Name, "", eDBType.IMAGE);
            }

            // ToKMW produces the definition string for all layout and prompt variables collected
            // in vars, and that string is returned.
            CustomVars = vars.ToKMW();
            return CustomVars;
        }

        /// <summary>
        /// Overload with default Prompt description.
        /// </summary>
        /// <param name="varNode"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public static bool DefineCustomVariable(XmlNode varNode, string objName, ObjectVariables vars)
        {
            // An empty varName makes the full overload fall back to the node's own name.
            return DefineCustomVariable(varNode, "", objName, vars);
        }

        /// <summary>
        /// Overload with default update for variable prefix ("&")
        /// </summary>
        /// <param name="varNode"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public static bool DefineCustomVariable(XmlNode varNode, string varName, string objName, ObjectVariables vars)
        {
            // Node names are rewritten with the "&" prefix by default.
            return DefineCustomVariable(varNode, varName, objName, true, vars);
        }

        /// <summary>
        /// Define custom variables (variables declared in the Variables tab of the object prompt).
        /// It's possible to declare variable based in domains, attributes, or create variables with
        /// non-editable data types.
        /// </summary>
        /// <param name="varNode">Node with variable attributes.</param>
        /// <param name="objName">Object name.</param>
        /// <returns>true if variable was created, false if not.</returns>
        public static bool DefineCustomVariable(XmlNode varNode, string varName, string objName, bool updateNodeName, ObjectVariables vars)
        {
            // An empty varName is replaced by the node's name before the duplicate check.
            if (varName == string.Empty)
                varName = Global.NodeName(varNode);
            bool variableCreated = false;
            // A name already in vars is not redefined. The method warns and returns false, though
            // it may still rewrite the node name.
            if (!vars.Contains(varName))
            {
                // myVar starts from the node. The blocks below then set its name and type from
                // whichever source attributes are present.
                VariableDefinition myVar = new VariableDefinition(varNode);

                //-----------------------
                // Domain based variable
                //-----------------------
                if (Global.AttributeValue(varNode, "domain").Trim().Length != 0)
                {
                    // The source blocks are not exclusive. If a node carries several of domain,
                    // basedOn, SDT, externalObject and dataType, each present block runs in turn
                    // and later ones overwrite earlier type settings, with dataType applied last.
                    string domainName = Global.AttributeValue(varNode, "domain");
                    if (varName != string.Empty && domainName != string.Empty)
                    {
                        myVar.Name = varName;
                        myVar.BasedOnDomain = domainName;
                        // Ensures the node's name attribute has exactly one leading "&": "Code"
                        // becomes "&Code", and "&Code" stays unchanged. The node needs a name
                        // attribute, otherwise this assignment throws.
                        if (updateNodeName)
                            varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                        variableCreated = true;
                    }
                }
                //---------------------------
                // Attribute based variable
                //---------------------------
                if (Global.AttributeValue(varNode, "basedOn").Trim().Length != 0)
                {
                    string attributeName = Global.AttributeValue(varNode, "basedOn");
                    if (varName != string.Empty && attributeName != string.Empty)
                    {
                        myVar.Name = varName;
                        myVar.BasedOnAttributte = attributeName;
                        if (updateNodeName)
                            varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                        variableCreated = true;
                    }
                }
                //-------------------------
                // SDT based variable
                //-------------------------
                if (Global.AttributeValue(varNode, "SDT").Trim().Length != 0)
                {
                    string SDTName = Global.AttributeValue(varNode, "SDT");
                    if (varName != string.Empty && SDTName != string.Empty)
                    {
                        myVar.Name = varName;
                        // SDT variables are typed as DATATYPE_OBJECT, with the SDT name held in
                        // UserType.
                        myVar.Type = eDBType.DATATYPE_OBJECT;
                        myVar.UserType = SDTName;
                        if (updateNodeName)
                            varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                        variableCreated = true;
                    }
                }
                //---------------------------------
                // External Object based variable
                //---------------------------------
                if (Global.AttributeValue(varNode, "externalObject").Trim().Length != 0)
                {
                    string externalName = Global.AttributeValue(varNode, "externalObject");
                    if (varName != string.Empty && externalName != string.Empty)
                    {
                        myVar.Name = varName;
                        // External object variables use EXTERNAL_OBJECT and keep the object name
                        // in UserType, the same way as the SDT case.
                        myVar.Type = eDBType.EXTERNAL_OBJECT;
                        myVar.UserType = externalName;
                        if (updateNodeName)
                            varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                        variableCreated = true;
                    }
                }
                //----------------------------
                // Raw/primitive data variable
                //----------------------------
                if (Global.AttributeValue(varNode, "dataType").Trim().Length != 0 &&
                        Global.AttributeValue(varNode, "dataType") != "<other>")
                {
                    // A dataType of "<other>" means no primitive type. These defaults are replaced
                    // by GetNodeDataTypeAndLengths, which throws on an unknown type name or bad
                    // lengths, so an invalid node aborts the definition instead of returning
                    // false.
                    eDBType varType = eDBType.CHARACTER;
                    int varLength = 0, varDecimal = 0;
                    bool varSigned = false;
                    string varPicture = "";

                    GetNodeDataTypeAndLengths(varNode, out varType, out varLength, out varDecimal, out varSigned, out varPicture);

                    myVar.Name = varName;
                    myVar.Type = varType;
                    myVar.Length = varLength;
                    myVar.Decimals = varDecimal;
                    myVar.Signed = varSigned;
                    myVar.Picture = varPicture;
                    if (updateNodeName)
                        varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                    variableCreated = true;
                }
                //----------------------------
                // Create variables if all ok
                //----------------------------
                if (variableCreated)
                {
                    //---------------------
                    // Initial Value
                    //---------------------
                    if (Global.AttributeValue(varNode, "initialValue") != string.Empty)
                        myVar.InitialValue = Global.AttributeValue(varNode, "initialValue");
                    //---------------------
                    // Array or matrix
                    //---------------------
                    if (Global.AttributeValue(varNode, "dimension") != "Scalar")
                    {
                        //---------------------------
                        // validate int16 convert
                        try
                        {
                            // Any dimension other than exactly "Scalar" makes rows mandatory. A
                            // non-numeric rows value, or one outside Int16 range such as 40000,
                            // raises a PatternApplicationException that names the variable.
                            myVar.DimensionRows = Convert.ToInt16(Global.AttributeValue(varNode, "rows"));
                        }
                        catch (Exception)
                        {
                            throw new Artech.Packages.Patterns.PatternApplicationException(
                                string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid \"Rows\" property. Must have a Numeric value.", myVar.Name));
                        }
                        if (Global.AttributeValue(varNode, "columns") == string.Empty)
                        {
                            // An empty columns value means a one-dimensional array and is stored
                            // as 0 columns.
                            myVar.DimensionColumns = 0;
                        }
                        else
                        {
                            try
                            {
                                myVar.DimensionColumns = Convert.ToInt16(Global.AttributeValue(varNode, "columns"));
                            }
                            catch (Exception)
                            {
                                throw new Artech.Packages.Patterns.PatternApplicationException(
                                    string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid \"Columns\" property. Must have a Numeric value.", myVar.Name));
                            }
                        }
                    }
                    //---------------------
                    // Collection
                    //---------------------
                    myVar.Collection = Global.AttributeValue(varNode, "collection").ToLower() == "true";

                    //---------------------
                    // Password
                    //---------------------
                    myVar.IsPassword = Global.AttributeValue(varNode, "isPassword").ToLower() == "true";

                    // Collection and IsPassword above are true only for the text "true" in any
                    // letter case, so "1" gives false. The variable reaches vars only here, after
                    // every check has passed.
                    vars.Add(myVar);
                }
                //----------------------------
                // End of create variables
                //----------------------------
            }
            else
            {
                // The node name is still normalised for a duplicate, so a repeated declaration in
                // the XML also ends up with the prefix.
                if (updateNodeName)
                    varNode.Attributes["name"].Value = varName.StartsWith("&") ? varName : ("&" + varName);

                // A duplicate is reported as a warning in the output window, not as an exception.
                OutputWindow.AddWarningLine("Variable " + varName + " is declared twice in " + objName + ".");
            }

            return variableCreated;
        }

        /// <summary>
        /// Gets the item type of an variable or attribute node.
        /// </summary>
        /// <param name="item">XML Node (variable or attribute)</param>
        /// <param name="defecto">Default type returned if node is empty.</param>
        /// <param name="model">Current KB modal</param>
        /// <returns></returns>
        public static eDBType GetItemType(XmlNode item, eDBType defecto, Artech.Architecture.Common.Objects.KBModel model)
        {
            // Only nodes named "attribute" or "variable" are inspected. Any other node, or a name
            // that does not resolve in model, yields defecto.
            if (item.Name == "attribute")
            {
                if (Artech.Genexus.Common.Objects.Attribute.Get(model, Global.NodeName(item)) != null)
                {
                    return Artech.Genexus.Common.Objects.Attribute.Get(model, Global.NodeName(item)).Type;
                }
            }
            else if (item.Name == "variable")
            {
                // For a variable, the first non-empty attribute among domain, basedOn and dataType
                // decides, in that order. A node with both domain and dataType takes the domain's
                // type. An unknown domain yields defecto without looking at dataType.
                if (Global.AttributeValue(item, "domain") != string.Empty)
                {
                    if (Artech.Genexus.Common.Objects.Domain.Get(model, Global.AttributeValue(item, "domain")) != null)
                    {
                        return Artech.Genexus.Common.Objects.Domain.Get(model, Global.AttributeValue(item, "domain")).Type;
                    }
                }
                else if (Global.AttributeValue(item, "basedOn") != string.Empty)
                {
                    if (Artech.Genexus.Common.Objects.Attribute.Get(model, Global.AttributeValue(item, "basedOn")) != null)
                    {
                        return Artech.Genexus.Common.Objects.Attribute.Get(model, Global.AttributeValue(item, "basedOn")).Type;
                    }
                }
                else if (Global.AttributeValue(item, "dataType") != string.Empty)
                {
                    // GetNodeDataType throws on an unrecognised dataType instead of returning
                    // defecto. A dataType of "<other>" yields CHARACTER.
                    return GetNodeDataType(item);
                }
            }
            return defecto;
        }


        /// <summary>
        /// Gets the data type of the variable node specified
        /// </summary>
        /// <param name="varNode"></param>
        /// <returns></returns>
        public static eDBType GetNodeDataType(XmlNode varNode)
        {
            // An empty or "<other>" dataType yields CHARACTER without error. Names are matched
            // case-sensitively, so "numeric" is rejected.
            string varDataType = Global.AttributeValue(varNode, "dataType");
            bool validDataType = true;
            eDBType varType = eDBType.CHARACTER;

            if (varDataType != string.Empty && varDataType != "<other>")
            {
                switch (varDataType)
                {
                    case (@"Bitmap"):
                        varType = eDBType.IMAGE;
                        break;
                    case (@"Blob"):
                        varType = eDBType.BLOB;
                        break;
                    case (@"Boolean"):
                        varType = eDBType.BOOLEAN;
                        break;
                    case (@"Character"):
                        varType = eDBType.CHARACTER;
                        break;
                    case (@"Date"):
                        varType = eDBType.DATE;
                        break;
                    case (@"DateTime"):
                        varType = eDBType.DATETIME;
                        break;
                    case (@"Long Varchar"):
                        varType = eDBType.LONGVARCHAR;
                        break;
                    case (@"Numeric"):
                        varType = eDBType.NUMERIC;
                        break;
                    case (@"VarChar"):
                        varType = eDBType.VARCHAR;
                        break;
                    default:
                        validDataType = false;
                        break;
                }
                if (!validDataType)
                {
                    // An unknown type name stops generation with an exception that names the
                    // variable.
                    throw new Artech.Packages.Patterns.PatternApplicationException(
                        string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid Data Type."
                        , Global.NodeName(varNode)));
                }
            }
            return varType;
        }

        /// <summary>
        /// Gets data type and lengths of the variable node.
        /// </summary>
        /// <param name="varNode">node where variable attributes are defined</param>
        /// <param name="varType"></param>
        /// <param name="varLength"></param>
        /// <param name="varDecimal"></param>
        /// <param name="varSigned"></param>
        /// <param name="varPicture"></param>
        public static void GetNodeDataTypeAndLengths(XmlNode varNode, out eDBType varType, out int varLength, out int varDecimal, out bool varSigned, out string varPicture)
        {
            // The type is resolved first because it decides which length values below are forced
            // and which are validated.
            varType = GetNodeDataType(varNode);
            varLength = 0;
            varDecimal = 0;
            if (Global.AttributeValue(varNode, "length") != string.Empty)
            {
                try
                {
                    // Values are parsed as Int16, so text like "abc" or "70000" throws. An absent
                    // length or decimals value counts as 0.
                    varLength = Convert.ToInt16(Global.AttributeValue(varNode, "length"));
                }
                catch (Exception)
                {
                    throw new Artech.Packages.Patterns.PatternApplicationException(
                        string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid \"Length\" property. Must have a Numeric value.", Global.NodeName(varNode)));
                }
            }
            else
            {
                varLength = 0;
            }

            if (Global.AttributeValue(varNode, "decimals") != string.Empty)
            {
                try
                {
                    varDecimal = Convert.ToInt16(Global.AttributeValue(varNode, "decimals"));
                }
                catch (Exception)
                {
                    throw new Artech.Packages.Patterns.PatternApplicationException(
                        string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid \"Decimal\" property. Must have a Numeric value.", Global.NodeName(varNode)));
                }
            }
            else
            {
                varDecimal = 0;
            }
            // signed is true only for "true" in any letter case. picture is passed through
            // unchanged.
            varSigned = Global.AttributeValue(varNode, "signed").ToLower() == "true";

            varPicture = Global.AttributeValue(varNode, "picture");

            bool validLengths = true;
            // For each type, IMAGE, BLOB and BOOLEAN force lengths to 0. DATE forces length 8, and
            // DATETIME forces length 8 with 5 decimals. CHARACTER and VARCHAR need a non-zero
            // length, and LONGVARCHAR needs both length and decimals non-zero.
            switch (varType)
            {
                case eDBType.IMAGE:
                    varLength = 0;
                    varDecimal = 0;
                    varSigned = false;
                    break;
                case eDBType.BLOB:
                    varLength = 0;
                    varDecimal = 0;
                    varSigned = false;
                    break;
                case eDBType.BOOLEAN:
                    varLength = 0;
                    varDecimal = 0;
                    varSigned = false;
                    break;
                case eDBType.CHARACTER:
                    // A Character variable with no length attribute therefore fails, since an
                    // absent length is 0.
                    validLengths = (varLength != 0);
                    varDecimal = 0;
                    varSigned = false;
                    break;
                case eDBType.DATE:
                    varLength = 8;
                    varDecimal = 0;
                    varSigned = false;
                    break;
                case eDBType.DATETIME:
                    varLength = 8;
                    varDecimal = 5;
                    varSigned = false;
                    break;
                case eDBType.LONGVARCHAR:
                    validLengths = (varLength != 0) && (varDecimal != 0);
                    varSigned = false;
                    break;
                case eDBType.NUMERIC:
                    // NUMERIC accepts zero decimals with any length, or decimals that still leave
                    // two more digits of length. Length 10 with 8 decimals passes, length 9 with 8
                    // decimals fails, and negative decimals fail. NUMERIC is the only type that
                    // keeps the signed flag.
                    validLengths = (varDecimal > 0 && varLength >= varDecimal + 2)
                        || (varDecimal == 0);
                    break;
                case eDBType.VARCHAR:
                    validLengths = (varLength != 0);
                    varSigned = false;
                    break;
            }
            if (!validLengths)
            {
                // One message covers both length and decimal problems, so it does not say which
                // value failed.
                throw new Artech.Packages.Patterns.PatternApplicationException(
                    string.Format(CultureInfo.CurrentCulture, "Variable {0} has invalid Length or Decimals.", Global.NodeName(varNode)));
            }
        }

        /// <summary>
        /// Define arrays or matrixes 
        /// </summary>
        /// <param name="varName">Variable where to valid object variable to use</param>
        /// <param name="varDescription">Variable description</param>
        /// <param name="varType">Data type</param>
        /// <param name="varLength">Variable length</param>
        /// <param name="varDecimal">Decimals</param>
        /// <param name="varRows">Number of rows (0 for scalar variables)</param>
        /// <param name="varColumns">Number of columns (0 for arrays)</param>
        /// <returns></returns>
        public static bool DefineArrayVariable(string varName, string varDescription, eDBType varType, int varLength, int varDecimal, int varRows, int varColumns, ObjectVariables vars)
        {
            bool variableCreated = false;
            // Returns false, with no warning, when varName already exists in vars.
            if (!vars.Contains(varName))
            {
                VariableDefinition myVar = new VariableDefinition();
                //-------------------------------------------------------------------
                bool validDataType = true;
                bool validLengths = true;
                // Uses the same length rules as GetNodeDataTypeAndLengths, but the type arrives as
                // an eDBType and there is no signed flag or picture. Any other eDBType value takes
                // the invalid data type path.
                switch (varType)
                {
                    case eDBType.IMAGE:
                        varLength = 0;
                        varDecimal = 0;
                        break;
                    case eDBType.BLOB:
                        varLength = 0;
                        varDecimal = 0;
                        break;
                    case eDBType.BOOLEAN:
                        varLength = 0;
                        varDecimal = 0;
                        break;
                    case eDBType.CHARACTER:
                        validLengths = (varLength != 0);
                        varDecimal = 0;
                        break;
                    case eDBType.DATE:
                        varLength = 8;
                        varDecimal = 0;
                        break;
                    case eDBType.DATETIME:
                        varLength = 8;
                        varDecimal = 5;
                        break;
                    case eDBType.LONGVARCHAR:
                        validLengths = (varLength != 0) && (varDecimal != 0);
                        break;
                    case eDBType.NUMERIC:
                        validLengths = (varDecimal > 0 && varLength >= varDecimal + 2)
                            || (varDecimal == 0);
                        break;
                    case eDBType.VARCHAR:
                        validLengths = (varLength != 0);
                        break;
                    default:
                        validDataType = false;
                        break;
                }
                // Invalid input throws instead of returning false, so a false result only means
                // the name was already taken.
                if (validDataType && validLengths)
                {
                    myVar.Name = varName;
                    myVar.Type = varType;
                    myVar.Length = varLength;
                    myVar.Decimals = varDecimal;

                    variableCreated = true;
                }
                else
                {
                    if (!validDataType)
                    {

                        throw new Artech.Packages.Patterns.PatternApplicationException(
                            string.Format(CultureInfo.CurrentCulture, "Variable {0} has an invalid Data Type.", varName));

                    }
                    else
                    {

                        throw new Artech.Packages.Patterns.PatternApplicationException(
                            string.Format(CultureInfo.CurrentCulture, "Variable {0} has invalid Length or Decimals.", varName));
                    }
                }
                //----------------------------
                // Create variables if all ok
                //----------------------------
                if (variableCreated)
                {
                    //---------------------
                    // Array or matrix
                    //---------------------
                    myVar.DimensionRows = varRows;
                    // Rows and columns are stored as given, with no range check.
                    myVar.DimensionColumns = varColumns;
                    vars.Add(myVar);
                }
                //----------------------------
                // End of create variables
                //----------------------------

            }


            return variableCreated;
        }

        /// <summary>
        /// Return string reference to frequent variables.
        /// </summary>
        /// <param name="type">"Self"=Window self enum / "Popup"=Popup type / "Embedded"=Embedded type</param>
        /// <returns>String sent as parameters to functions.</returns>
        public static string ObjectVar(string type)
        {
            // Every result starts with "&", and an unrecognised type returns just "&". Dotted
            // results such as "&WindowTypesValues.Popup" name a member of the WindowTypesValues
            // SDT variable.
            string result = "&";

            switch (type)
            {
                case "Self":
                    result += "WindowSelf"; // Variable
                    break;
                case "Popup":
                    result += "WindowTypesValues.Popup"; // SDTVariable
                    break;
                case "Embedded":
                    result += "WindowTypesValues.Embedded"; // SDT Variable
                    break;
                case "Top":
                    result += "WindowTypesValues.Top"; //SDT Variable
                    break;
                case "Modal":
                    result += "WindowModal"; // Variable
                    break;
                case "SelfEnumType":
                    result += "WindowSelfEnumType"; // Variable
                    break;
                case "WindowTypesValues":
                    result += "WindowTypesValues"; // SDT Variable
                    break;
            }
            return result;
        }

        /// <summary>
        /// Conversion of variable tring data type to eDBType.
        /// </summary>
        /// <param name="varDataType"></param>
        /// <returns></returns>
        public static eDBType VarDataTypeToGXDataType(string varDataType)
        {
            // Uses the same name table as GetNodeDataType, but an unknown, empty or "<other>"
            // value becomes CHARACTER instead of throwing.
            eDBType varType = eDBType.CHARACTER;
            switch (varDataType)
            {
                case (@"Bitmap"):
                    varType = eDBType.IMAGE;
                    break;
                case (@"Blob"):
                    varType = eDBType.BLOB;
                    break;
                case (@"Boolean"):
                    varType = eDBType.BOOLEAN;
                    break;
                case (@"Character"):
                    varType = eDBType.CHARACTER;
                    break;
                case (@"Date"):
                    varType = eDBType.DATE;
                    break;
                case (@"DateTime"):
                    varType = eDBType.DATETIME;
                    break;
                case (@"Long Varchar"):
                    varType = eDBType.LONGVARCHAR;
                    break;
                case (@"Numeric"):
                    varType = eDBType.NUMERIC;
                    break;
                case (@"VarChar"):
                    varType = eDBType.VARCHAR;
                    break;
            }
            return varType;
        }


        /// <summary>
        /// Define Window type parameters
        /// </summary>
        /// <returns></returns>
        public static string WindowTypeBlock()
        {
            // Builds GeneXus source text with CRLF line breaks. Its variable names come from
            // ObjectVar, so they match the names StandardVariables declares on Web. For example,
            // the first call becomes PPEXE_DeWnd08.call(&WindowSelf, &WindowTypesValues).
            string block = "\r\n// Window Types Parameter initialization.\r\n" +
                    "PPEXE_DeWnd08.call(" + ObjectVar("Self") + ", " + ObjectVar("WindowTypesValues") + ")\r\n" +
                    "// Genereted to WorkArrownd while GeneXus X U4\r\n" + ObjectVar("Modal") + " = &WindowTypesValues.Modal\r\n\r\n" +
                    "// Window Self Enum Load.\r\n" + ObjectVar("SelfEnumType") + " = PPEXE_DeWnd04.Udp(" + ObjectVar("Self") + ")\r\n\r\n" +
                    "// Window Self Parameter Saved in Websession to MasterPage.\r\n" +
                    "PPEXE_AcWnd01.call(" + ObjectVar("Self") + ")\r\n\r\n" +
                    "// PXTools Parameters Load\r\n" +
                    "LoadPXToolsParameters.Call(&PXToolsParameters)\r\n\r\n";
            return Global.Indent(block, 1, 0);
        }

        /// <summary>
        /// Return GXFlow related variables defined in the start events.
        /// </summary>
        /// <param name="isGXFlowTask">Indicates if object is GXFlow task.</param>
        /// <returns></returns>
        public static string GXFlowBlock(bool isGXFlowTask)
        {
            // Objects that are not GXFlow tasks get an empty string, which a caller can append
            // without any effect.
            string block = "";
            if (isGXFlowTask)
            {
                // When &WFCalled is set, the text sets &WindowSelf to "MD". It then copies the
                // process definition, process instance and work item out of &WorkFlowContext,
                // using the workflow variables StandardVariables adds when includeGXFlowVariables
                // is true.
                block = "\r\n// GXFlow variables.\r\n" +
                    "If &WFCalled\r\n" +
                    "   &WindowSelf = \"MD\"\r\n" +
                    "EndIf\r\n" +
                    "&Process         = &WorkFlowContext.ProcessDefinition\r\n" +
                    "&ProcessInstance = &WorkFlowContext.ProcessInstance\r\n" +
                    "&Workitem        = &WorkFlowContext.Workitem\r\n\r\n";
                return Global.Indent(block, 1, 0);
            }
            return block;
        }
    }
}
