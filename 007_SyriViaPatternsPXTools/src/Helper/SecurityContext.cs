/*
 * Decides whether security-context support applies to one generated pattern object and, when it
 * does, supplies that object's variables and startup code. The constructor computes a single flag
 * from the instance document. Every public member returns nothing, or adds nothing, while that
 * flag is off. AddVars, DefineTransactionVariables and VariableNames describe the same variables
 * for ObjectVariables, a Transaction and a name list. StartCode builds the matching procedural
 * text, shaped by the object type, node name, security type and folder given to the constructor.
 */
using System;
using System.Collections;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXTools.Helper
{
    public class SecurityContext
    {
        public enum SecurityType
        {
            Transaction,
            WebPanel,
            DataBase
        }

        /// <summary>
        /// Indexed by (int)SecurityType in SecurityTypeToString, so it needs one entry per enum
        /// member, in enum order. For example, WebPanel (1) maps to "WebPanel", which StartCode
        /// emits as ObjectType.WebPanel.
        /// </summary>
        private static string[] SecurityTypeString = { "Transaction", "WebPanel", "DataBase" };

        private bool m_SecurityContext;
        private global::SyriVia.Patterns.PXTools.Helper.Global.ObjType m_Type;
        private XmlNode m_Node;
        private Folder m_Folder;
        private SecurityType m_SecurityType;
		
        public SecurityContext(XmlNode node, global::SyriVia.Patterns.PXTools.Helper.Global.ObjType type, Folder folder, SecurityType securityType)
        {
            this.m_Node = node;
            this.m_Type = type;
            this.m_Folder = folder;
            this.m_SecurityType = securityType;
            // Document-wide default: the flag is on when the document's first child has
            // securityContext set to "Enabled" or "<default>".
            this.m_SecurityContext = ((global::SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node.OwnerDocument.FirstChild, "securityContext") == "Enabled") || (global::SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node.OwnerDocument.FirstChild, "securityContext") == "<default>"));
            // A "level" ancestor whose securityContext is not "<default>" overrides the default,
            // and only "Force Enabled" turns the flag on. So a root value of "Disabled" with a
            // level value of "Force Enabled" gives true, while a root value of "Enabled" with a
            // level value of "Enabled" gives false.
            if ((global::SyriVia.Patterns.PXTools.Helper.Global.HasParentNode(node, "level") && (global::SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(global::SyriVia.Patterns.PXTools.Helper.Global.ParentNode(node, "level"), "securityContext") != "<default>")))
            {
                this.m_SecurityContext = global::SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(global::SyriVia.Patterns.PXTools.Helper.Global.ParentNode(node, "level"), "securityContext") == "Force Enabled";
            }
        }

        private static string SecurityTypeToString(SecurityType securityType)
        {
            return SecurityTypeString[((int)securityType)];
        }

        public bool CheckSecurity
        {
            get { return this.m_SecurityContext; }
        }

        /// <summary>
        /// Declares the same variables that DefineTransactionVariables adds to a Transaction, and
        /// needs to stay in step with it and with VariableNames.
        /// </summary>
        public void AddVars(ObjectVariables vars)
        {
            if (this.m_SecurityContext)
            {
                vars.AddBasedOnDomain("SecurityFunctionsXML", "Security Functions XML", "MaxMem");
                vars.AddSDT("SecurityFunctions", "Security Functions", "SecurityFunctionsCollection");
                vars.AddSDT("SecurityFunction", "Security Function", "SecurityFunctionsCollection.Structure");
                vars.AddSDT("SecurityContext", "Security Context", "SecurityContext");
                vars.AddSDT("SecurityObjectStructure", "Security Object Structure", "SecurityObjectStructure");
                // Component objects get no WindowEnumType variable. For them, StartCode passes the
                // constant WindowEnumType.Component to PAddSecurityContext instead of
                // &WindowEnumType.
                if (this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component)
                {
                    vars.AddBasedOnDomain("WindowEnumType", "Windows Enum Type", "WindowEnumType");
                }
            }
        }

        public void DefineTransactionVariables(Transaction transaction)
        {
            if (this.m_SecurityContext)
            {
                global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddDomainVariable(transaction, "SecurityFunctionsXML", "Security Functions XML", "MaxMem");
                global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddSdtVariable(transaction, "SecurityFunctions", "Security Functions", "SecurityFunctionsCollection");
                global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddSdtVariable(transaction, "SecurityFunction", "Security Function", "SecurityFunctionsCollection.Structure");
                global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddSdtVariable(transaction, "SecurityContext", "Security Context", "SecurityContext");
                global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddSdtVariable(transaction, "SecurityObjectStructure", "Security Object Structure", "SecurityObjectStructure");
                if (this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component)
                {
                    global::SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddDomainVariable(transaction, "WindowEnumType", "Windows Enum Type", "WindowEnumType");
                }
            }
        }

        /// <summary>
        /// When the flag is on, all six names are returned whatever m_Type is, including
        /// WindowEnumType. When it is off, the list is empty.
        /// </summary>
        public ArrayList VariableNames()
        {
            ArrayList list = new ArrayList();
            if (this.m_SecurityContext)
            {
                list.Add("SecurityFunctionsXML");
                list.Add("SecurityFunctions");
                list.Add("SecurityFunction");
                list.Add("SecurityContext");
                list.Add("SecurityObjectStructure");
                list.Add("WindowEnumType");
            }
            return list;
        }

        public string StartCode()
        {
            // An empty string is returned when security is off. Otherwise the sections are
            // appended in this order: default transaction modes, saving of security actions,
            // SecurityObjectStructure fields, and the PAddSecurityContext call.
            string str = "";
            if (this.m_SecurityContext)
            {
                // Only a node named "transaction" gets the Insert, Update, Delete and Display
                // modes. Each is added to &SecurityFunctions as a new structure with its TrnMode
                // code and a translatable description.
                if (this.m_Node.Name == "transaction")
                {
                    str = str + "\r\n// Security Context Default Modes Initialization.\r\n&SecurityFunction             = New SecurityFunctionsCollection.Structure()\r\n&SecurityFunction.Code        = TrnMode.Insert\r\n&SecurityFunction.Description = !\"Insert\"\r\n&SecurityFunctions.Add(&SecurityFunction)\r\n&SecurityFunction             = New SecurityFunctionsCollection.Structure()\r\n&SecurityFunction.Code        = TrnMode.Update\r\n&SecurityFunction.Description = !\"Update\"\r\n&SecurityFunctions.Add(&SecurityFunction)\r\n&SecurityFunction             = New SecurityFunctionsCollection.Structure()\r\n&SecurityFunction.Code        = TrnMode.Delete\r\n&SecurityFunction.Description = !\"Delete\"\r\n&SecurityFunctions.Add(&SecurityFunction)\r\n&SecurityFunction\t\t\t   = New SecurityFunctionsCollection.Structure()\r\n&SecurityFunction.Code        = TrnMode.Display\r\n&SecurityFunction.Description = !\"Display\"\r\n&SecurityFunctions.Add(&SecurityFunction)\r\n";
                }
                str = str + "\r\n// Save Security Actions to MasterPage Control.\r\n";
                // Types other than Component, WorkWithSubordinate and Tabular get a runtime check
                // of &WindowEnumType taken from PPEXE_DeWnd04. An embedded window loads the
                // context. Any other window, except for View, serializes &SecurityFunctions and
                // passes it together with the object name and description. For View, the If has no
                // Else.
                if ((this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component) && ((this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate) && (this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Tabular)))
                {
                    str = str + "&WindowEnumType = PPEXE_DeWnd04.Udp(&WindowSelf)\r\nIf &WindowEnumType = WindowEnumType.Embedded\r\n   PLoadSecurityContext.Call(&SecurityContext)\r\n";
                    if (this.m_Type != global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.View)
                    {
                        str = str + "Else\r\n   &SecurityFunctionsXML = &SecurityFunctions.ToXml()\r\n   PPEXE_AcSUV02.Call(!'' ,!'SecurityFunctions' ,&SecurityFunctionsXML )\r\n   PPEXE_AcSUV01.Call(!'' ,!'SecurityObjectName' ,&Pgmname )\r\n   PPEXE_AcSUV01.Call(!'' ,!'SecurityObjectDescription' ,&Pgmdesc )\r\n";
                    }
                    str = str + "EndIf\r\n";
                }
                else
                {
                    // Component, WorkWithSubordinate and Tabular objects load the context
                    // unconditionally. The last two also publish their functions, using a literal
                    // description instead of &Pgmdesc.
                    str = str + "PLoadSecurityContext.Call(&SecurityContext)\r\n";
                    if ((this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate) || (this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Tabular))
                    {
                        // The description combines the grandparent node's description with this
                        // node's name. For example, "Customer" and "Invoices" give "Customer
                        // (Invoices)". This requires m_Node to have a grandparent.
                        XmlNode node = this.m_Node.ParentNode.ParentNode;
                        string description = global::SyriVia.Patterns.PXTools.Helper.Global.NodeDescription(node) + " (" + global::SyriVia.Patterns.PXTools.Helper.Global.NodeName(this.m_Node) + ")";
                        str = str + "&SecurityFunctionsXML = &SecurityFunctions.ToXml()\r\nPPEXE_AcSUV02.Call(!'' ,!'SecurityFunctions' ,&SecurityFunctionsXML )\r\nPPEXE_AcSUV01.Call(!'' ,!'SecurityObjectName' ,&Pgmname )\r\nPPEXE_AcSUV01.Call(!'' ,!'SecurityObjectDescription' ,!'" + description + "' )\r\n";
                    }
                }
                str = str + "&SecurityObjectStructure.Name               = &Pgmname\r\n";
                // The same literal description is reused for the structure. All other types use
                // &Pgmdesc.
                if ((this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate) || (this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Tabular))
                {
                    XmlNode node = this.m_Node.ParentNode.ParentNode;
                    string description = global::SyriVia.Patterns.PXTools.Helper.Global.NodeDescription(node) + " (" + global::SyriVia.Patterns.PXTools.Helper.Global.NodeName(this.m_Node) + ")";
                    str = str + "&SecurityObjectStructure.Description        = '" + description + "'\r\n";
                }
                else
                {
                    str = str + "&SecurityObjectStructure.Description        = &Pgmdesc\r\n";
                }
                str = str + "&SecurityObjectStructure.Type               = ObjectType." + SecurityTypeToString(this.m_SecurityType) + "\r\n";
                // The module name and description come from the Folder passed to the constructor,
                // so m_Folder must be non-null whenever the flag is on.
                str = str + "&SecurityObjectStructure.Module.Name        = !'" + this.m_Folder.Name + "'\r\n";
                str = str + "&SecurityObjectStructure.Module.Description = !'" + this.m_Folder.Description + "'\r\n";
                str = str + "&SecurityObjectStructure.Functions          = &SecurityFunctions\r\n";
                // Component-like types pass the constant WindowEnumType.Component, because the
                // generated code assigns &WindowEnumType only in the branch for the other types.
                // Those other types pass the runtime value.
                if (((this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate) || (this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Tabular)) || (this.m_Type == global::SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component))
                {
                    str = str + "PAddSecurityContext.Call(&SecurityContext ,&SecurityObjectStructure ,WindowEnumType.Component)\r\n";
                }
                else
                {
                    str = str + "PAddSecurityContext.Call(&SecurityContext ,&SecurityObjectStructure ,&WindowEnumType)\r\n";
                }
            }
            return str;
        }
    }
}
