/*
 * Gathers what is needed to generate one level's controller from that level's node of a PXWorkWith
 * instance: names, the variable set, the parm rule, and call sentences for the level's view and
 * selection objects. The constructor does all of this once, and the properties then expose the
 * results read-only. The destination methods do not read that state. They resolve the afterInsert,
 * afterUpdate or afterDelete option, fall back to a destination that exists, and build a
 * &Destination assignment. Callers pass in the links and existence flags computed here.
 */
using System;
using System.Collections.Generic;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;
using System.Xml;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class DktControllerParameters
    {
        /// <summary>
        /// Serves as the name of the Transaction Context SDT variable added to Vars and is also
        /// exposed as SessionKeyTrnContext, so both uses share one spelling.
        /// </summary>
        private const string m_SessionKeyTrnContext = "TrnContext";

        /// <summary>
        /// Where control goes after a transaction operation; None produces no &amp;Destination
        /// assignment at all.
        /// </summary>
        public enum Destination
        {
            Selection = 0
            , View = 1
            , Caller = 2
            , None = 3
        }

        public enum TrnMode
        {
            Insert
            , Update
            , Delete
        }

        Artech.Architecture.Common.Objects.KBModel m_KBModel;
        TransactionElement m_TransactionElement;
        Artech.Genexus.Common.Objects.Transaction m_Transaction;
        XmlNode m_Controller = null;
        string m_SpecificName = "";
        string m_LevelName = "";
        string m_ObjName = "";
        string m_PanelName = "";
        string m_PanelDescription = "";
        ObjectVariables m_Vars = Variables.StandardVariables();
        bool m_HasCustomVariables = false;
        ParameterList m_ParameterList = null;
        string m_ParmRule = "";
        string m_PrimaryKey = "";
        string m_ViewLink = "";
        string m_SelectionLink = "";

        public DktControllerParameters(PXWorkWithInstance instance, XmlNode xmlLevelNode)
        {
            // Called before any node is read, so whatever it writes into the level node is visible
            // to the reads below.
            AutoLink.GenerateXmlLinks(instance, xmlLevelNode);

            m_KBModel = instance.Model;
            m_TransactionElement = instance.Transaction;
            if (m_TransactionElement != null)
            {
                m_Transaction = m_TransactionElement.Name;
            }

            m_Controller = xmlLevelNode.SelectSingleNode("controller");
            if (m_Controller != null)
            {
                XmlFix.TypeReference(m_Controller);
            }
            // A custom controller name is taken only when a controller node exists and
            // controlProgram is not "<default>"; otherwise SpecificName stays empty.
            if ((m_Controller != null) && ((Global.AttributeValue(xmlLevelNode, "controlProgram") != "<default>")))
            {
                m_SpecificName = Global.AttributeValue(xmlLevelNode, "controlProgram");
            }
            m_LevelName = Global.NodeName(xmlLevelNode);
            m_ObjName = m_LevelName;

            m_PanelName = Global.PanelName(m_SpecificName, m_ObjName, Global.ObjType.Controller);
            m_PanelDescription = m_ObjName + " Controller";

            // These four variables are added to the standard set before any custom variables, so a
            // controller's own definitions are merged into a set that already holds them.
            m_Vars.AddExtendedType("Session", "Session", ExtendedType.WebSession);
            m_Vars.AddSDT(m_SessionKeyTrnContext, "Trn Context", "TransactionContext");
            m_Vars.AddBasedOnDomain("ReturnLink", "Return Link", "Url");
            m_Vars.AddBasedOnDomain("Destination", "Destination", "Url");

            if (m_Controller != null)
            {
                m_HasCustomVariables = Variables.DefineCustomVariables(m_Controller, m_PanelName, m_Vars);
            }

            // Explicit controller parameters win. Without them, a transaction yields a key-based
            // rule. With neither, ParmRule stays empty.
            if ((m_Controller != null) && (m_Controller.SelectSingleNode("parameters") != null))
            {
                m_ParameterList = new ParameterList(m_Controller);
                m_ParmRule = m_ParameterList.Rule();
            }
            else if (m_Transaction != null)
            {
                string sepVar = "";
                // Root-level key attributes are joined in Attributes order with a bare comma, e.g.
                // keys CustomerId then OrderId give "CustomerId,OrderId". PrimaryKey stays empty
                // whenever the rule came from controller parameters.
                foreach (TransactionAttribute attr in m_Transaction.Structure.Root.Attributes)
                {
                    if (m_Transaction.Structure.Root.PrimaryKey.Contains(attr))
                    {
                        m_PrimaryKey += sepVar + attr.Name;
                        sepVar = ",";
                    }
                }
                m_ParmRule = m_PrimaryKey;
                // Any InsertModeAt value other than "end" puts &Mode first, giving parm(&Mode,
                // CustomerId,OrderId, S);. The value "end" gives parm(CustomerId,OrderId, &Mode,
                // S);. Here S is the text returned by Variables.ObjectVar("Self").
                if (GlobalWorkWithConfig.Config.Template("InsertModeAt") != "end")
                {
                    m_ParmRule = String.Format("parm(&Mode, {0}, {1});", m_ParmRule, Variables.ObjectVar("Self"));
                }
                else
                {
                    m_ParmRule = String.Format("parm({0}, &Mode, {1});", m_ParmRule, Variables.ObjectVar("Self"));
                }
            }

            // The view link is the view name, then the view parameters if any, then an empty
            // string argument. Parameters "&A, &B" give Name, &A, &B, "". No parameters give Name,
            // "". With no view node it stays empty and ViewExists is false.
            XmlNode xmlViewNode = xmlLevelNode != null ? xmlLevelNode.SelectSingleNode("view") : null;
            if (xmlViewNode != null)
            {
                ParameterList plist = new ParameterList(xmlViewNode);
                string paramList = plist.List();
                string viewObjName = Global.ViewName(m_ObjName);
                string sepVar = "";
                if (paramList != "")
                {
                    sepVar = ", ";
                }
                m_ViewLink = viewObjName + sepVar + paramList + ", \"\"";
            }

            // Empty without a level node; otherwise whatever Global.SelectionCallSentence returns,
            // and SelectionExists is true only when that is non-empty.
            m_SelectionLink = xmlLevelNode != null ? Global.SelectionCallSentence(xmlLevelNode.SelectSingleNode("selection"), m_ObjName, Global.AttributeValue(xmlLevelNode, "type")) : "";
        }

        /// <summary>
        /// Resolves the configured destination for the mode. If it points to a view or selection
        /// that does not exist, the mode's alternative is used instead. Caller and None are never
        /// replaced.
        /// </summary>
        public Destination GetDestination(TrnMode mode, System.Xml.XmlNode instanceNode, bool selectionExists, bool viewExists)
        {
            Destination result = GetInstanceDestination(mode, instanceNode);

            if (((result == Destination.View) && (!viewExists)) || ((result == Destination.Selection) && (!selectionExists)))
            {
                result = GetAltDestination(mode, selectionExists, viewExists);
            }

            return result;
        }

        /// <summary>
        /// Insert and Update prefer View, then Selection. Delete only ever falls back to Selection.
        /// Any case with no existing target returns None.
        /// </summary>
        public Destination GetAltDestination(TrnMode mode, bool selectionExists, bool viewExists)
        {
            if (mode == TrnMode.Insert)
            {
                if (viewExists)
                {
                    return Destination.View;
                }
                if (selectionExists)
                {
                    return Destination.Selection;
                }
            }
            else if (mode == TrnMode.Update)
            {
                if (viewExists)
                {
                    return Destination.View;
                }
                if (selectionExists)
                {
                    return Destination.Selection;
                }
            }
            else if (mode == TrnMode.Delete)
            {
                if (selectionExists)
                {
                    return Destination.Selection;
                }
            }

            return Destination.None;
        }

        /// <summary>
        /// Turns a destination into generated code. For example, a view link 'Name, &amp;A, ""'
        /// gives &amp;Destination = Link(Name, &amp;A, ""). An empty link yields an empty string,
        /// just like None. Only an undefined enum value, such as a cast integer, reaches the
        /// exception.
        /// </summary>
        public string GetDestinationText(Destination dest, string selectionLink, string viewLink)
        {
            switch (dest)
            {
                case Destination.None:
                    return "";
                case Destination.Selection:
                    return (selectionLink != "") ? String.Format("&Destination = Link({0})", selectionLink) : "";
                case Destination.View:
                    return (viewLink != "") ? String.Format("&Destination = Link({0})", viewLink) : "";
                case Destination.Caller:
                    return "&Destination = &ReturnLink";
                default:
                    throw new ArgumentException("Invalid Destination value", "dest");
            }
        }

        /// <summary>
        /// Reads the instance attribute named "after" plus the mode name, e.g. "afterDelete". If
        /// its value is "&lt;default&gt;", it uses the template setting "AfterDelete" instead.
        /// </summary>
        public Destination GetInstanceDestination(TrnMode mode, System.Xml.XmlNode instanceNode)
        {
            string optVal = Global.AttributeValue(instanceNode, "after" + mode.ToString());
            if (optVal == "<default>")
            {
                optVal = GlobalWorkWithConfig.Config.Template("After" + mode.ToString());
            }
            return ParseDestination(optVal);
        }

        /// <summary>
        /// Matching ignores case, so "Go To View" gives View. Any unrecognised text gives None. The
        /// option must be non-null, because ToLower is called on it.
        /// </summary>
        public Destination ParseDestination(string option)
        {
            switch (option.ToLower())
            {
                case "go to selection":
                    return Destination.Selection;
                case "go to view":
                    return Destination.View;
                case "return to caller":
                    return Destination.Caller;
                default:
                    break;
            }

            return Destination.None;
        }


        #region Properties



        public Artech.Architecture.Common.Objects.KBModel KBModel
        {
            get { return m_KBModel; }
        }



        public TransactionElement TransactionElement
        {
            get { return m_TransactionElement; }
        }



        public Artech.Genexus.Common.Objects.Transaction Transaction
        {
            get { return m_Transaction; }
        }



        public System.Xml.XmlNode Controller
        {
            get { return m_Controller; }
        }

        /// <summary>
        /// El nombre del controlador si está personalizado, de lo contrario, una cadena vacía.
        /// </summary>
        public string SpecificName
        {
            get { return m_SpecificName; }
        }



        public string LevelName
        {
            get { return m_LevelName; }
        }



        public string ObjName
        {
            get { return m_ObjName; }
        }



        public string PanelName
        {
            get { return m_PanelName; }
        }

        /// <summary>
        /// La descripción del panel del controlador.
        /// </summary>
        public string PanelDescription
        {
            get { return m_PanelDescription; }
        }

        public ObjectVariables Vars
        {
            get { return m_Vars; }
        }



        public bool HasCustomVariables
        {
            get { return m_HasCustomVariables; }
        }



        public string ParmRule
        {
            get { return m_ParmRule; }
        }



        public ParameterList ParameterList
        {
            get { return m_ParameterList; }
        }



        public string PrimaryKey
        {
            get { return m_PrimaryKey; }
        }



        public string ViewLink
        {
            get { return m_ViewLink; }
        }



        /// <summary>
        /// Derived from the link text, so it is false when there is no view node.
        /// </summary>
        public bool ViewExists
        {
            get { return (m_ViewLink != ""); }
        }



        public string SelectionLink
        {
            get { return m_SelectionLink; }
        }



        /// <summary>
        /// Derived from the link text, so it is false when no selection call sentence was produced.
        /// </summary>
        public bool SelectionExists
        {
            get { return (m_SelectionLink != ""); }
        }



        public string SessionKeyTrnContext
        {
            get { return m_SessionKeyTrnContext; }
        }
        #endregion
    }
}
