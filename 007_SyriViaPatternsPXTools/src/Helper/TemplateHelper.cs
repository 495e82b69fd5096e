/*
 * Loads one template object from the knowledge base model and hands its parts out as text for code
 * generation: event, condition and rule source, variables as XML, and a form that is walked one
 * piece at a time. The constructor fixes the platform and resolves the template object, which is
 * either passed in, taken from the Help configuration, or looked up by template type and group; on
 * the Web platform the same object is also kept as a WebPanel. Smart-device templates are read by
 * serializing the object to XML on every call and pulling a detail node out of the CDATA in its
 * pattern data. Form work needs OpenWebForm or OpenSDLayoutForm first, because they fill the
 * shared form string. The id-based edits then rewrite that string, and NextFormElement consumes it
 * through a position cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.BL.Framework.Services;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// State is per instance: the platform, template object and form text are fixed by the
    /// constructor and the open calls. The form cursor starts at zero and only NextFormElement
    /// moves it, so one instance walks one form once.
    /// </summary>
    public class TemplateHelper
    {
        /// <summary>
        /// XPath that picks, from the serialized template object, the Object element whose type
        /// attribute equals this fixed identifier; GetPatternPart returns that element.
        /// </summary>
        private const string m_SDPanelKMWObjectPath = "//Object[@type='d82625fd-5892-40b0-99c9-5c8559c197fc']";
        /// <summary>
        /// Path inside the XML stored in the pattern data CDATA to the node whose attributes hold
        /// events, conditions, rules and variables, and whose layout children hold the smart-device
        /// forms.
        /// </summary>
        private const string m_SDPanelInstanceObjectPath = "instance/level/detail";

        Artech.Architecture.Common.Objects.KBModel m_Model;
        /// <summary>
        /// Cursor into m_StringForm: the index where the next NextFormElement call starts reading.
        /// </summary>
        Int32 m_WebFormPosition;
        /// <summary>
        /// Working copy of the form (Web HTML or layout inner XML); null until one of the open
        /// methods runs, so every form edit and NextFormElement must come after an open call.
        /// </summary>
        String m_StringForm;
        /// <summary>
        /// Markup of the template element marker most recently found by NextFormElement, from its
        /// begin mark through its closing "/&gt;"; AttributeValue reads from it.
        /// </summary>
        String m_TemplateElementContent;
        TemplateType m_TemplateType;
        String m_TemplateGroup;
        /// <summary>
        /// Attribute name passed to the configuration when the template object name is looked up;
        /// the shorter constructors pass "Name".
        /// </summary>
        String m_TemplateAttribute;
        KBObject m_TemplateObject;
        Global.Platform m_Platform;
        /// <summary>
        /// Same object as m_TemplateObject cast to WebPanel; set only on the Web platform, so the
        /// Web-only branches and OpenWebForm depend on it.
        /// </summary>
        WebPanel m_WebTemplateObject;
        /// <summary>
        /// Highest variable Id seen among the non-placeholder smart-device variables;
        /// GetObjectVariables fills it and MaxVarId exposes it.
        /// </summary>
        Int32 m_MaxVarId;

        /// <summary>
        /// Web platform with the default "Name" lookup attribute; a null object makes the main
        /// constructor find the template by type and group.
        /// </summary>
        public TemplateHelper(TemplateType templateType, String templatesGroup, WebPanel templateObject, String language, Artech.Architecture.Common.Objects.KBModel model)
            : this(Global.Platform.Web, templateType, templatesGroup, templateObject, "Name", language, model)
        {

        }
        /// <summary>
        /// A template object that is not a WebPanel (a smart-device panel) is read on the SmartDevice
        /// platform, so no Web form or variables are read from it.
        /// </summary>
        public TemplateHelper(TemplateType templateType, String templatesGroup, KBObject templateObject, String language, Artech.Architecture.Common.Objects.KBModel model)
            : this(templateObject == null || templateObject is WebPanel ? Global.Platform.Web : Global.Platform.SmartDevice, templateType, templatesGroup, templateObject, "Name", language, model)
        {
        }
        /// <summary>
        /// Web platform with an explicit attribute name for the template lookup.
        /// </summary>
        public TemplateHelper(TemplateType templateType, String templatesGroup, WebPanel templateObject, String templateAttribute, String language, Artech.Architecture.Common.Objects.KBModel model) 
            : this(Global.Platform.Web, templateType, templatesGroup, templateObject, templateAttribute, language, model)
        {
            
        }
        /// <summary>
        /// Fields must be set before the object is resolved, because FindDefaultTemplateObject
        /// reads the platform, type, group, attribute and model.
        /// </summary>
        public TemplateHelper(Global.Platform platform, TemplateType templateType, String templatesGroup, KBObject templateObject, String templateAttribute, String language, Artech.Architecture.Common.Objects.KBModel model) 
        {
            m_Platform = platform;
            m_TemplateType = templateType;
            m_TemplateGroup = templatesGroup;
            m_TemplateAttribute = templateAttribute;
            m_Model = model;

            // A given object always wins; language is only used for the Help lookup.
            if (templateObject != null)
            {
                m_TemplateObject = templateObject;
            }
            else if (templateType == TemplateType.Help)
            {
                // Help templates come from the configuration's Help content for the language
                // instead of the type-and-group lookup.
                m_TemplateObject = GlobalConfigGeneral.Config.HelpTemplateContent(language, m_Model);
            }
            else
            {
                // Lookup by naming convention; this can yield null if nothing is found, and later
                // methods then return empty strings or throw their "not found" errors.
                m_TemplateObject = FindDefaultTemplateObject();
            }

			
			if (m_Platform == Global.Platform.Web)
			{
	            // On the Web platform the object is cast to WebPanel, so a non-WebPanel object
	            // here would make the cast throw; a null object simply leaves this field null.
	            m_WebTemplateObject = (WebPanel)m_TemplateObject;
			}
        }

        /// <summary>
        /// Returns the part of a standard event that comes before its code marker, or "" when there
        /// is no template object or the event is absent from the event source.
        /// </summary>
        public String GetObjectStandardEventStartCode(StandardEvent standardEvent)
        {
            if (m_TemplateObject != null)
            {
                BasicParser parser = new BasicParser(GetObjectEvents());
                // For StandardEvent.Load the marker is "//[!LoadCode!]", and the header built
                // below is "Event Load".
                String codeMarker = "//[!" + StandardEventToString(standardEvent) + "Code!]";
                String eventHeader = StandardEventToEventString(standardEvent) ;
                String eventEnd = "EndEvent";
                // This checks that the whole event, from header to EndEvent, exists before the
                // smaller block is taken, so a template without the event yields "" rather than a
                // partial block.
                if (parser.GetBlock(eventHeader, eventEnd) != String.Empty)
                {
                    // Takes the block bounded by the event header and the code marker;
                    // GetObjectStandardEventEndCode takes the remainder from the marker to
                    // EndEvent.
                    return parser.GetBlock(eventHeader, codeMarker, false);
                }
            }
            return "";
        }
        /// <summary>
        /// Counterpart of GetObjectStandardEventStartCode: same marker and header, but returns the
        /// text after the code marker up to EndEvent.
        /// </summary>
        public String GetObjectStandardEventEndCode(StandardEvent standardEvent)
        {
            if (m_TemplateObject != null)
            {
                BasicParser parser = new BasicParser(GetObjectEvents());
                String codeMarker = "//[!" + StandardEventToString(standardEvent) + "Code!]";
                String eventHeader = StandardEventToEventString(standardEvent);
                String eventEnd = "EndEvent";
                if (parser.GetBlock(eventHeader, eventEnd) != String.Empty)
                {
                    return parser.GetBlock(codeMarker, eventEnd, false);
                }
            }
            return "";
        }

        /// <summary>
        /// Raw event source: the Events part on the Web, or the "events" attribute of the
        /// smart-device detail node.
        /// </summary>
        private String GetObjectEvents()
        {
            if (m_TemplateObject != null)
            {
                String events = "";
                if (m_Platform == Global.Platform.Web)
                {
                    events = m_WebTemplateObject.Events.Source;
                }
                else
                {
                    // Each call serializes and parses the whole template object again; nothing is
                    // cached between calls.
                    XmlNode sdpanelNode = GetSDPanelXml();
                    events = Global.AttributeValue(sdpanelNode, "events");
                }
                return events;
            }
            return "";
        }
        /// <summary>
        /// Same platform split as GetObjectEvents, reading the Conditions part or the "conditions"
        /// attribute; "" when there is no template object.
        /// </summary>
        public String GetObjectConditions()
        {
            if (m_TemplateObject != null)
            {
                String conditions = "";
                if (m_Platform == Global.Platform.Web)
                {
                    conditions = m_WebTemplateObject.Conditions.Source;
                }
                else
                {
                    XmlNode sdpanelNode = GetSDPanelXml();
                    conditions = Global.AttributeValue(sdpanelNode, "conditions");
                }
                return conditions;
            }
            return "";
        }
        /// <summary>
        /// Same platform split, reading the Rules part or the "rules" attribute.
        /// </summary>
        public String GetObjectRules()
        {
            if (m_TemplateObject != null)
            {
                String rules = "";
                if (m_Platform == Global.Platform.Web)
                {
                    rules = m_WebTemplateObject.Rules.Source;
                }
                else
                {
                    XmlNode sdpanelNode = GetSDPanelXml();
                    rules = Global.AttributeValue(sdpanelNode, "rules");
                }
                return rules;
            }
            return "";
        }

        /// <summary>
        /// Serializes the template object through the knowledge manager into memory, reads the XML
        /// back as a string, and selects the Object element matched by m_SDPanelKMWObjectPath;
        /// returns null if no such element exists.
        /// </summary>
        XmlNode GetPatternPart()
        {
            XmlNode retVal = null;
            MemoryStream mStream = new MemoryStream();
            TextWriter twriter = new StreamWriter(mStream);
            BLServices.KnowledgeManager.Serialize(m_TemplateObject, twriter, SerializationContext.Default);
            // The writer leaves the stream positioned at its end, so the position is moved back to
            // zero before the reader can see the serialized text.
            mStream.Position = 0;
            StreamReader reader = new StreamReader(mStream);
            String objectXml = reader.ReadToEnd();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(objectXml);
            retVal = doc.SelectSingleNode(m_SDPanelKMWObjectPath);
            return retVal;
        }
        /// <summary>
        /// The pattern data holds a second XML document inside a CDATA section; this parses it and
        /// returns its instance/level/detail node. Each missing step throws its own
        /// PatternApplicationException naming the template, so a bad template fails here instead of
        /// returning null.
        /// </summary>
        XmlNode GetSDPanelXml()
        {
            XmlNode node = GetPatternPart();
            XmlNode dataNode = node.SelectSingleNode("Part/PatternPart/Data");
            if (dataNode != null)
            {
                // Only the first child of the Data node is checked; if it is text or an element
                // rather than CDATA, the template is rejected.
                if (dataNode.ChildNodes[0] is XmlCDataSection)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(((XmlCDataSection)dataNode.ChildNodes[0]).Value);
                    XmlNode retVal = doc.SelectSingleNode(m_SDPanelInstanceObjectPath);
                    if (retVal != null)
                    {
                        return retVal;
                    }
                    else
                    {
                        throw new PatternApplicationException(String.Format("Smart Device Template {0} type found but is not well formed. Not found instance->level->detail Node.",
                            m_TemplateObject.Name));
                    }
                }
                else
                {
                    throw new PatternApplicationException(String.Format("Smart Device Template {0} type found but is not well formed. Not found Object->Part->PatternPart->Data CData Section Node.",
                        m_TemplateObject.Name));
                }
            }
            else 
            {
                throw new PatternApplicationException(String.Format("Smart Device Template {0} type found but is not well formed. Not found Object->Part->PatternPart->Data Node.",
                    m_TemplateObject.Name));
            }
        }
        /// <summary>
        /// Concatenates every Event…EndEvent block that is not Start, Refresh or Load, each
        /// followed by CRLF. Insert, Update, Delete and InternalGridLoad count as user events here,
        /// because AllStandardEvents lists only three events.
        /// </summary>
        public String GetObjectUserEvents()
        {
            if (m_TemplateObject != null)
            {
                BasicParser parser = new BasicParser(GetObjectEvents());
                String[] events = parser.GetBlocks("Event", "EndEvent");
                String userEvents = "";
                foreach (String evt in events)
                {
                    // Blocks are compared by prefix against headers such as "Event Start", so the
                    // header text has to match exactly, including the space.
                    if (!IsStandardEvent(evt))
                    {
                        userEvents = userEvents + evt + "\r\n";
                    }
                }
                return userEvents;
            }
            return "";
        }
        /// <summary>
        /// Copies every Sub…EndSub block from the event source, each followed by CRLF, without
        /// filtering.
        /// </summary>
        public String GetObjectSubrutines()
        {
            if (m_TemplateObject != null)
            {
                BasicParser parser = new BasicParser(GetObjectEvents());
                String[] subrutines = parser.GetBlocks("Sub", "EndSub");
                String userSubrutines = "";
                foreach (String subr in subrutines)
                {
                    userSubrutines = userSubrutines + subr + "\r\n";
                }
                return userSubrutines;
            }
            return "";
        }
        /// <summary>
        /// Turns the conditions text into one "Where …" line per ';'-terminated condition. For
        /// example, "A=1;\r\nB&gt;2;" gives "Where A=1" and "Where B&gt;2", each piece after
        /// Global.RemoveSpaceAndNewLines. Text after the last ';' is not emitted.
        /// </summary>
        public String GetObjectWhereConditions()
        {
            String conditions = GetObjectConditions().Trim();
            String whereConditions = "";

            int conditionMarker = conditions.IndexOf(";");
            // The counter caps the loop at 999 pieces; the loop ends earlier when no ';' remains.
            for(int i = 1; conditionMarker != -1 && i < 1000; i++)
            {
                // A piece is only considered when its ';' is at index 2 or later, so a ';' at
                // index 0 or 1 produces no clause.
                if (conditionMarker > 1)
                {
                    String aCondition = Global.RemoveSpaceAndNewLines(conditions.Substring(0, conditionMarker));
                    if (aCondition != String.Empty) {
                        whereConditions = whereConditions + "Where " + aCondition + "\r\n";
                    }
                }

                // A ';' in the last position means nothing follows, and taking the substring after
                // it would leave an empty string; the loop stops instead.
                if (conditionMarker >= conditions.Length-1)
                {
                    break;
                }
                else
                {
                    conditions = conditions.Substring(conditionMarker + 1);
                    conditionMarker = conditions.IndexOf(";");
                }
            }

            return whereConditions;
        }

        /// <summary>
        /// Reads the conditions text, not the rules, and rewrites it line by line into "Where …"
        /// clauses through the parser.
        /// </summary>
        public String GetObjectRulesToWhereConditions()
        {
            BasicParser p = new BasicParser(this.GetObjectConditions());
            // Empty lines and comments are removed first, so they do not get a "Where " prefix in
            // the next step.
            p.RemoveEmptyLines();
            p.RemoveComments();
            p.InsertBeforeOnEachLine("Where ");
            // All semicolons are stripped, including any inside a condition, not just the
            // terminators.
            p.Replace(";", "");
            return p.Text;
        }

        /// <summary>
        /// Returns the template's variables as a string of Variable elements without a wrapping
        /// element, or "" with no template object. On the smart-device platform the
        /// PXToolsTemplateElement placeholder variables are left out, and MaxVarId is updated from
        /// the rest.
        /// </summary>
        public String GetObjectVariables()
        {
            if (m_TemplateObject != null)
            {
                if (m_Platform == Global.Platform.Web)
                {
                    TextWriter twriter = new StringWriter();
                    // The Variables part is serialized to XML text so that its Variable elements
                    // can be copied as raw nodes.
                    GeneXusInterface.KnowledgeManagerSerialize(m_WebTemplateObject.Variables, twriter);

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(twriter.ToString());

                    XmlDocument variablesDocument = new XmlDocument();
                    XmlElement varNode = variablesDocument.CreateElement("Variables");
                    variablesDocument.AppendChild(varNode);
                    // Only direct children of the root element named "Variable" are kept; any
                    // other child elements are dropped.
                    foreach (XmlNode node in doc.ChildNodes[0].ChildNodes)
                    {
                        if (node.Name == "Variable")
                        {
                            variablesDocument.DocumentElement.AppendChild(variablesDocument.ImportNode(node, true));
                        }
                    }
                    // InnerXml of the new wrapper is just the copied Variable elements, back to
                    // back.
                    return variablesDocument.DocumentElement.InnerXml;
                }
                else
                {
                    XmlNode sdpanelNode = GetSDPanelXml();
                    
                    XmlDocument doc = new XmlDocument();
                    // The "variables" attribute holds an XML document whose root must be
                    // Variables; if SelectSingleNode returns null, the loop below fails.
                    doc.LoadXml(Global.AttributeValue(sdpanelNode, "variables"));
                    XmlNode variablesNode = doc.SelectSingleNode("Variables");
                    List<XmlNode> templateVars = new List<XmlNode>();
                    foreach (XmlNode node in variablesNode.ChildNodes)
                    {
                        // Placeholder variables whose Name starts with PXToolsTemplateElement are
                        // set aside and not counted toward MaxVarId; only the other variables are.
                        if (Global.AttributeValue(node, "Name").StartsWith("PXToolsTemplateElement"))
                        {
                            templateVars.Add(node);
                        }
                        else
                        {
                            String varIdStr = Global.AttributeValue(node, "Id");
                            // Id must parse as an integer or Int32.Parse throws. With Ids 1, 5 and
                            // 3 the field ends at 5, and it never goes below its earlier value.
                            Int32 varId = Int32.Parse(varIdStr);
                            if (varId > m_MaxVarId)
                            {
                                m_MaxVarId = varId;
                            }
                        }
                    }

                    // Removal happens after the scan, because removing nodes while enumerating
                    // ChildNodes would disturb that enumeration.
                    foreach(XmlNode tempVar in templateVars) {
                        variablesNode.RemoveChild(tempVar);
                    }
                    return variablesNode.InnerXml;
                }
            }
            return "";
        }

        /// <summary>
        /// Wraps the template object as a one-item sequence.
        /// </summary>
        private IEnumerable<KBObject> TemplateObjectEnumberable()
        {
            yield return m_TemplateObject;
        }

        /// <summary>
        /// Case-insensitive name match over the Web template's variables; returns null on the
        /// smart-device platform, with no template object, or when no name matches.
        /// </summary>
        public Variable GetTemplateVariable(String varName) {
            if (m_TemplateObject != null)
            {
                if (m_Platform == Global.Platform.Web)
                {
                    foreach (Variable var in m_WebTemplateObject.Variables.Variables)
                    {
                        if (var.Name.ToLower() == varName.ToLower())
                        {
                            return var;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a pattern instance node to a template type by element name. A "section" is
        /// TabTabular only when its type attribute is exactly "Tabular"; a "level" is
        /// ParameterRequest when it has a layouts child, else FlowController.
        /// </summary>
        public static TemplateType XmlNodeToTemplateType(XmlNode node)
        {
            switch (node.Name)
            {
                case ("selection"):
                    return TemplateType.Selection;
                case ("prompt"):
                    return TemplateType.Prompt;
                case ("transaction"):
                    return TemplateType.Transaction;
                case ("view"):
                    return TemplateType.View;
                case ("section"):
                    return Global.AttributeValue(node, "type") == "Tabular" ? TemplateType.TabTabular : TemplateType.TabGrid;
                case ("level"):
                    return node.SelectSingleNode("layouts") != null ? TemplateType.ParameterRequest : TemplateType.FlowController;
            }
            
            // Any other element name falls back to Selection.
            return TemplateType.Selection;
        }
        /// <summary>
        /// Builds a throwaway helper with no template object and an empty language, so the template
        /// is resolved from type and group, then searches it for the variable.
        /// </summary>
        public static Variable GetTemplateVariable(String varName, TemplateType templateType, String templatesGroup, Artech.Architecture.Common.Objects.KBModel model)
        {
            return new TemplateHelper(templateType, templatesGroup, null, "", model).GetTemplateVariable(varName); 
        }

        /// <summary>
        /// Copies each Web template variable into the transaction; does nothing on the smart-device
        /// platform or without a template object.
        /// </summary>
        public void SetObjectVariables(Transaction transaction)
        {
            if (m_TemplateObject != null)
            {
                if (m_Platform == Global.Platform.Web)
                {
                    foreach (Variable var in m_WebTemplateObject.Variables.Variables)
                    {
                        // Id is reset to 0 on the template's own variable before adding it. Any
                        // exception from one variable is swallowed, so one failed add does not
                        // stop the rest.
                        try
                        {
                            var.Id = 0;
                            transaction.Variables.Variables.Add(var);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads the Web template's form into m_StringForm and trims it down to the inner content.
        /// This must run before NextWebFormElement or the id edits. Throws when the template object
        /// is missing or has no WebForm.
        /// </summary>
        public void OpenWebForm()
        {
            if (m_TemplateObject != null)
            {
                // Only the Web platform sets m_WebTemplateObject, so this path needs a Web helper.
                if (m_WebTemplateObject.WebForm != null)
                {
                    m_StringForm = m_WebTemplateObject.WebForm.EditableContent;
                }
                else
                {
                    throw new PatternApplicationException(String.Format("Web Template {0}'s Form is empty. Invalid Template.", m_TemplateObject.Name));
                }
            }
            else
            {
                throw new PatternApplicationException(String.Format("Web Template {0} type not found for {1} Templates Group.", TemplateTypeToString(m_TemplateType), m_TemplateGroup));
            }

            //remove main div that comes in the webform
            Int32 mainDivEnd = m_StringForm.IndexOf(">");
            // Everything up to and including the first '>' is dropped; for a form starting "<div
            // ...>" that is the whole opening tag.
            if (mainDivEnd != -1)
            {
                m_StringForm = m_StringForm.Substring(mainDivEnd + 1);
            }

            //remove body close div that comes in the webform
            Int32 bodyCloseDiv = m_StringForm.IndexOf("</BODY>");
            // Everything from "</BODY>" onward is cut; forms without that text keep their tail.
            if (bodyCloseDiv != -1)
            {
                m_StringForm = m_StringForm.Substring(0, bodyCloseDiv);
            }

        }

        public void OpenSDLayoutForm()
        {
            OpenSDLayoutForm(null);
        }
        /// <summary>
        /// Picks the smart-device layout that best matches the requested platform and orientation
        /// and loads its inner XML into m_StringForm. A null node means "Smart Device" and "Any
        /// Orientation". Throws if no layout matches or there is no template object.
        /// </summary>
        public void OpenSDLayoutForm(XmlNode layoutNode)
        {
            if (m_TemplateObject != null)
            {
                XmlNode sdpanelNode = GetSDPanelXml();
                //buscar layout correspondiente por platform y orientation
                String templatePlatform = layoutNode != null ? Global.AttributeValue(layoutNode, "platform") : "Smart Device"; //default
                String templateOrientation = layoutNode != null ? Global.AttributeValue(layoutNode, "orientation") : "Any Orientation"; //default

                // all holds the two candidate lists (platforms, then orientations), and counters
                // holds the current index in each list.
                ArrayList all = new ArrayList();
                ArrayList counters = new ArrayList();

                ArrayList platforms = Global.GetValidPlatforms(templatePlatform);
                all.Add(platforms);
                counters.Add(0);

                ArrayList orientations = Global.GetValidOrientations(templateOrientation);
                all.Add(orientations);
                counters.Add(0);

                XmlNode layout = null;
                Boolean seguir = true;
                // Tries each platform/orientation pair like an odometer, with the last list moving
                // fastest. Platforms [P1,P2] and orientations [O1,O2] give the order (P1,O1),
                // (P1,O2), (P2,O1), (P2,O2), stopping at the first layout found.
                while (layout == null && seguir != false)
                {
                    String p = (String)((ArrayList)all[0])[(Int32)counters[0]];
                    String o = (String)((ArrayList)all[1])[(Int32)counters[1]];

                    String pf = "";
                    // The generic values add no predicate, so they match a layout whatever its
                    // Platform or Orientation attribute.
                    if (p != "Smart Device")
                    {
                        pf = "@Platform='" + p + "'"; 
                    }
                    String of = "";
                    if (o != "Any Orientation")
                    {
                        of = "@Orientation='" + o + "'"; 
                    }
                    // With p="Android" and o="Any Orientation", the query is
                    // "[@Platform='Android']"; with both values generic, it is empty and the first
                    // layout child is taken.
                    String query = pf + ((pf != String.Empty && of != String.Empty) ? " and " : "") + of;
                    if (query != String.Empty) {
                        query = "[" + query + "]";
                    }
                    layout = sdpanelNode.SelectSingleNode("layout" + query);
                    if (layout == null)
                    {
                        // Advances the rightmost counter that can still grow and resets the
                        // exhausted ones to its right. When the first counter is exhausted too,
                        // every pair has been tried and the search stops.
                        for (Int32 i = counters.Count - 1; i >= 0; i--)
                        {
                            if ((Int32)counters[i] < ((ArrayList)all[i]).Count - 1)
                            {
                                counters[i] = (Int32)counters[i] + 1;
                                break;
                            }
                            else if (i == 0)
                            {
                                seguir = false;
                                break;
                            }
                            counters[i] = 0;
                        }
                    }
                }
                if (layout != null)
                {
                    m_StringForm = layout.InnerXml;
                }
                else
                {
                    throw new PatternApplicationException(String.Format("Smart Device Template {0}'s Layout not found for corresponding Platform and Orientation.",
                        m_TemplateObject.Name));
                }
            }
            else
            {
                throw new PatternApplicationException(String.Format("Smart Device Template {0} type not found for {1} Templates Group.", TemplateTypeToString(m_TemplateType), m_TemplateGroup));
            }
        }
        /// <summary>
        /// Prefixes every occurrence of the id attribute, in both "id" and "Id" spelling, with the
        /// leading space so only whole attributes match. For elementId "Grid1" and prefix "W",
        /// id="Grid1" becomes id="WGrid1".
        /// </summary>
        public void AddPrefixWebFormId(String elementId, String prefix)
        {
            m_StringForm = m_StringForm.Replace(" id=\"" + elementId + "\"", " id=\"" + prefix + elementId + "\"");
            m_StringForm = m_StringForm.Replace(" Id=\"" + elementId + "\"", " Id=\"" + prefix + elementId + "\"");
        }
        /// <summary>
        /// Sets width and then height to 100% on the first tag carrying id="elementId" in
        /// lowercase. An existing value is replaced, and a missing attribute is inserted just
        /// before the tag's '&gt;'.
        /// </summary>
        public void ForzeExpandWebFormId(String elementId)
        {
            Int32 idMarker = m_StringForm.IndexOf(" id=\"" + elementId + "\"");
            if (idMarker != -1)
            {
                Int32 openMarker = m_StringForm.LastIndexOf("<", idMarker);
                Int32 closeMarker = m_StringForm.IndexOf(">", idMarker);

                // The search starts at the tag's '<', and the match only counts if it lies before
                // the tag's '>', so a width on a later tag is not changed.
                Int32 sizeMarkerW = m_StringForm.IndexOf(" width=\"", openMarker);

                if (sizeMarkerW != -1 && sizeMarkerW < closeMarker)
                {
                    // 8 is the length of ` width="`, so openMarker lands on the first character of
                    // the value, and the value up to the closing quote is replaced.
                    openMarker = sizeMarkerW + 8;
                    closeMarker = m_StringForm.IndexOf("\"", openMarker);
                    m_StringForm = m_StringForm.Substring(0, openMarker) + "100%" + m_StringForm.Substring(closeMarker);
                }
                else
                {
                    m_StringForm = m_StringForm.Substring(0, closeMarker) + " width=\"100%\"" + m_StringForm.Substring(closeMarker);
                }

                // Positions are found again because the width edit changed the string's length and
                // shifted the tag's end.
                idMarker = m_StringForm.IndexOf(" id=\"" + elementId + "\"");
                openMarker = m_StringForm.LastIndexOf("<", idMarker);
                closeMarker = m_StringForm.IndexOf(">", idMarker);

                sizeMarkerW = m_StringForm.IndexOf(" height=\"", openMarker);
                if (sizeMarkerW != -1 && sizeMarkerW < closeMarker)
                {
                    // 9 is the length of ` height="`, so the old height value is replaced the same
                    // way as width.
                    openMarker = sizeMarkerW + 9;
                    closeMarker = m_StringForm.IndexOf("\"", openMarker);
                    m_StringForm = m_StringForm.Substring(0, openMarker) + "100%" + m_StringForm.Substring(closeMarker);
                }
                else
                {
                    m_StringForm = m_StringForm.Substring(0, closeMarker) + " height=\"100%\"" + m_StringForm.Substring(closeMarker);
                }

            }
        }
        /// <summary>
        /// Same as ForzeExpandWebFormId but only forces width to 100%, leaving height untouched.
        /// </summary>
        public void ForzeMaximizeWebFormId(String elementId)
        {
            Int32 idMarker = m_StringForm.IndexOf(" id=\"" + elementId + "\"");
            if (idMarker != -1)
            {
                Int32 openMarker = m_StringForm.LastIndexOf("<", idMarker);
                Int32 closeMarker = m_StringForm.IndexOf(">", idMarker);

                Int32 sizeMarkerW = m_StringForm.IndexOf(" width=\"", openMarker);

                if (sizeMarkerW != -1 && sizeMarkerW < closeMarker)
                {
                    openMarker = sizeMarkerW + 8;
                    closeMarker = m_StringForm.IndexOf("\"", openMarker);
                    m_StringForm = m_StringForm.Substring(0, openMarker) + "100%" + m_StringForm.Substring(closeMarker);
                }
                else
                {
                    m_StringForm = m_StringForm.Substring(0, closeMarker) + " width=\"100%\"" + m_StringForm.Substring(closeMarker);
                }
            }
        }

        /// <summary>
        /// Replaces the class value of the first tag with id="elementId", or inserts a class
        /// attribute before that tag's '&gt;' if it has none. 8 is the length of ` class="`.
        /// </summary>
        public void ChangeClassWebFormId(String elementId, String className)
        {
            Int32 idMarker = m_StringForm.IndexOf(" id=\"" + elementId + "\"");
            Int32 openMarker;
            Int32 closeMarker;
            if (idMarker != -1)
            {
                openMarker = m_StringForm.LastIndexOf("<", idMarker);
                closeMarker = m_StringForm.IndexOf(">", idMarker);
                Int32 classMarker = m_StringForm.IndexOf(" class=\"", openMarker);
                if (classMarker != -1 && classMarker < closeMarker)
                {
                    openMarker = classMarker + 8;
                    closeMarker = m_StringForm.IndexOf("\"", openMarker);
                    m_StringForm = m_StringForm.Substring(0, openMarker) + className + m_StringForm.Substring(closeMarker);
                }
                else
                {
                    m_StringForm = m_StringForm.Substring(0, closeMarker) + " class=\"" + className + "\"" + m_StringForm.Substring(closeMarker);
                }
            }
        }
        /// <summary>
        /// Reads an attribute from the last matched template element and passes it through
        /// Global.Unescape; returns that call's result for "" when the attribute is missing or
        /// empty.
        /// </summary>
        public String AttributeValue(String attributeName)
        {
            String retVal = "";
            Int32 attrMarker = m_TemplateElementContent.IndexOf(" " + attributeName + "=\"");
            if (attrMarker != -1)
            {
                // Skips the leading space, the name, '=' and the opening quote (3 extra
                // characters). For ` Type="Grid"` with name "Type" this lands on 'G', and the
                // value runs to the next quote, giving "Grid".
                attrMarker = attrMarker + attributeName.Length + 3;
                Int32 closeMarker = m_TemplateElementContent.IndexOf("\"", attrMarker);
                if (closeMarker - attrMarker > 0)
                {
                    retVal = m_TemplateElementContent.Substring(attrMarker, closeMarker - attrMarker);
                }
            }
            return Global.Unescape(retVal);
        }

        /// <summary>
        /// Wraps the NextFormElement result in the Web-specific result type.
        /// </summary>
        public TemplateHelperWebFormResult NextWebFormElement()
        {
            return new TemplateHelperWebFormResult(NextFormElement());
        }

        /// <summary>
        /// Returns the text between the cursor and the next template element marker, along with
        /// that marker's element type, then moves the cursor past the marker's "/&gt;". For
        /// "abc&lt;gxPXToolsTemplateElement Type=\"Grid\"/&gt;def", the calls return ("abc", Grid),
        /// then ("def", EOF), then ("", EOF).
        /// </summary>
        public TemplateHelperFormResult NextFormElement()
        {

            String beginMark = "";
            String endMark = "/>";
            if (m_Platform == Global.Platform.Web)
            {
                beginMark = "<gxPXToolsTemplateElement";
            }
            else
            {
                // In the layout XML the attribute starts with an escaped '&', so the marker has to
                // include "&amp;".
                beginMark = "<data attribute=\"&amp;PXToolsTemplateElement";
            }
            String resultStr = "";
            TemplateElementType resultType = TemplateElementType.EOF;

            Int32 resultMark = 0;
            Int32 continueMark = 0;
            // Even when only the last character is left, this branch is skipped but that character
            // is still returned below with EOF.
            if (m_WebFormPosition < m_StringForm.Length - 1)
            {
                Int32 startMark = m_StringForm.IndexOf(beginMark, m_WebFormPosition);
                if (startMark != -1)
                {
                    Int32 startMarkT = startMark;
                    // The element is taken to end at the first "/>" after its start.
                    Int32 endMarkT = m_StringForm.IndexOf(endMark, startMark) + endMark.Length;
                    m_TemplateElementContent = m_StringForm.Substring(startMarkT, endMarkT - startMarkT);
                    resultMark = startMarkT;
                    continueMark = endMarkT;

                    String curTemplateElementStr = ""; 

                    if (m_Platform == Global.Platform.Web)
                    {
                        curTemplateElementStr = AttributeValue("Type");
                    }
                    else
                    {
                        // On smart devices the element type sits in an escaped XML properties
                        // attribute. After Unescape it is parsed, and the Property named
                        // PXToolsSDTemplateElement_Type gives the type string.
                        String propertiesXml = "<?xml version=\"1.0\"?>" + AttributeValue("PATTERN_ELEMENT_CUSTOM_PROPERTIES");
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(propertiesXml);
                        foreach (XmlNode node in doc.SelectNodes("Properties/Property"))
                        {
                            if (node.SelectSingleNode("Name").InnerText == "PXToolsSDTemplateElement_Type") {
                                curTemplateElementStr = node.SelectSingleNode("Value").InnerText;
                                break;
                            }
                        }
                    }
                    // A marker with no type string gives None; an unknown string also gives None
                    // through the default branch of TemplateElementTypeFromString.
                    if (curTemplateElementStr != String.Empty)
                    {
                        resultType = TemplateElementTypeFromString(curTemplateElementStr);
                    }
                    else
                    {
                        resultType = TemplateElementType.None;
                    }
                    
                }
                else
                {
                    // No more markers: the rest of the form is returned as plain text, and the
                    // cursor moves to the end.
                    resultMark = m_StringForm.Length;
                    continueMark = m_StringForm.Length;
                    resultType = TemplateElementType.EOF;
                }
            }
            else
            {
                resultMark = m_StringForm.Length;
                continueMark = m_StringForm.Length;
                resultType = TemplateElementType.EOF;
            }
            
            // Adjacent markers, or a cursor already at the end, give an empty text piece rather
            // than a negative-length substring.
            if (resultMark - m_WebFormPosition > 0)
            {
                resultStr = m_StringForm.Substring(m_WebFormPosition, resultMark - m_WebFormPosition);
            }
            else
            {
                resultStr = "";
            }
            m_WebFormPosition = continueMark;

            return new TemplateHelperFormResult(resultStr, resultType);
        }

        /// <summary>
        /// Builds the object name from the template type and group through the configuration, then
        /// loads a WebPanel or an SDPanel of that name depending on the platform; the result is
        /// null-able when nothing is found.
        /// </summary>
        KBObject FindDefaultTemplateObject()
        {
            // For TemplateType.Selection this is "SelectionTemplate"; types with no mapping give
            // just "Template".
            String fileName = TemplateTypeToString(m_TemplateType) + "Template";
            String objectName;
            // The literal group "<default>" switches to the configuration's default template
            // lookup.
            if (m_TemplateGroup != "<default>")
            {
                objectName = GlobalConfigGeneral.Config.TemplateObject(m_TemplateGroup, fileName, m_TemplateAttribute);
            }
            else
            {
                objectName = GlobalConfigGeneral.Config.TemplateDefaultObject(fileName, m_TemplateAttribute);
            }
                if (m_Platform == Global.Platform.Web)
                {
                    return WebPanel.Get(m_Model, Global.KBQualifiedName(objectName));
                }
                else
                {
                    return KBObject.Get(m_Model, Global.GXType.SDPanel, Global.KBQualifiedName(objectName));
                }
        }
        /// <summary>
        /// Maps template types to the names used in the template lookup; EportExcel maps to
        /// "ExportExcel", and unlisted types such as Help give "".
        /// </summary>
        static String TemplateTypeToString(TemplateType templateType)
        {
            switch (templateType)
            {
                case (TemplateType.Composer):
                    return "Composer";
                case (TemplateType.ParameterRequest):
                    return "ParameterRequest";
                case (TemplateType.Prompt):
                    return "Prompt";
                case (TemplateType.Selection):
                    return "Selection";
                case (TemplateType.TabGrid):
                    return "TabGrid";
                case (TemplateType.TabTabular):
                    return "TabTabular";
                case (TemplateType.Transaction):
                    return "Transaction";
                case (TemplateType.View):
                    return "View";
                case (TemplateType.EportExcel):
                    return "ExportExcel";
                case (TemplateType.Chart):
                    return "Chart";
                case (TemplateType.BusinessComponent):
                    return "BusinessComponent";
                case (TemplateType.FlowController):
                    return "FlowController";
                default:
                    return "";
            }
        }		
		/// <summary>
		/// Gives the bare event name used in both the code marker and the event header; unlisted
		/// events give "".
		/// </summary>
		static String StandardEventToString(StandardEvent standardEvent)
        {
            switch (standardEvent)
            {
                case (StandardEvent.Start):
                    return "Start";
                case (StandardEvent.Refresh):
                    return "Refresh";
                case (StandardEvent.Load):
                    return "Load";
				case (StandardEvent.InternalGridLoad):
					return "InternalGridLoad";
				case (StandardEvent.Insert):
					return "Insert";
				case (StandardEvent.Update):
					return "Update";
				case (StandardEvent.Delete):
					return "Delete";
                default:
                    return "";
            }
        }
		/// <summary>
		/// Insert, Delete, Update and InternalGridLoad are written quoted, for example "Event
		/// 'Insert'", while Start, Refresh and Load stay unquoted, as in "Event Load".
		/// </summary>
		static String StandardEventToEventString(StandardEvent standardEvent)
        {
			String quoteMarker = "";
			if (standardEvent == StandardEvent.Insert || standardEvent == StandardEvent.Delete || standardEvent == StandardEvent.Update || standardEvent == StandardEvent.InternalGridLoad)
			{
				quoteMarker = "'";
			}
			return "Event " + quoteMarker + StandardEventToString(standardEvent) + quoteMarker;
		}
        /// <summary>
        /// Only these three events are treated as standard when user events are filtered out.
        /// </summary>
        static StandardEvent[] AllStandardEvents()
        {
            return new StandardEvent[] { StandardEvent.Start, StandardEvent.Refresh, StandardEvent.Load };
        }
        /// <summary>
        /// True when the block starts with one of the three standard headers.
        /// </summary>
        static Boolean IsStandardEvent(String undefinedEvent)
        {
            foreach (StandardEvent stdEvent in AllStandardEvents())
            {
                if (undefinedEvent.StartsWith(StandardEventToEventString(stdEvent)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the type string read from a form marker to its element type; matching is exact and
        /// case-sensitive, and anything unmatched is None.
        /// </summary>
        static TemplateElementType TemplateElementTypeFromString(String templateElement)
        {
            switch (templateElement)
            {
                case ("Filters"):
                    return TemplateElementType.Filters;
                case ("FiltersSeparator"):
                    return TemplateElementType.FiltersSeparator;
                case ("Grid"):
                    return TemplateElementType.Grid;
                case ("GridSelected"):
                    return TemplateElementType.GridSelected;
                case ("GridSeparator"):
                    return TemplateElementType.GridSeparator;
                case ("PagingButtonFirst"):
                    return TemplateElementType.PagingButtonFirst;
                case ("PagingButtonPrevious"):
                    return TemplateElementType.PagingButtonPrevious;
                case ("PagingButtonNext"):
                    return TemplateElementType.PagingButtonNext;
                case ("PagingButtonLast"):
                    return TemplateElementType.PagingButtonLast;
                case ("ImageActions"):
                    return TemplateElementType.ImageActions;
                case ("ButtonActions"):
                    return TemplateElementType.ButtonActions;
                case ("OrderSelector"):
                    return TemplateElementType.OrderSelector;
                case ("InsertVariables"):
                    return TemplateElementType.InsertVariables;
                case ("InsertAction"):
                    return TemplateElementType.InsertAction;
                case ("UpdateAction"):
                    return TemplateElementType.UpdateAction;
                case ("DeleteAction"):
                    return TemplateElementType.DeleteAction;
                case ("DisplayAction"):
                    return TemplateElementType.DisplayAction;
                case ("AddSelectedAction"):
                    return TemplateElementType.AddSelectedAction;
                case ("AddAllAction"):
                    return TemplateElementType.AddAllAction;
                case ("RemoveSelectedAction"):
                    return TemplateElementType.RemoveSelectedAction;
                case ("RemoveAllAction"):
                    return TemplateElementType.RemoveAllAction;
                case ("PageJump"):
                    return TemplateElementType.PageJump;
                case ("PageRowChange"):
                    return TemplateElementType.PageRowChange;
                case ("GridPagingStatus"):
                    return TemplateElementType.GridPagingStatus;
                case ("TopFormFixedData"):
                    return TemplateElementType.TopFormFixedData;
                case ("TopFormFixedDataSeparator"):
                    return TemplateElementType.TopFormFixedDataSeparator;
                case ("TopGridFixedData"):
                    return TemplateElementType.TopGridFixedData;
                case ("TopGridFixedDataSeparator"):
                    return TemplateElementType.TopGridFixedDataSeparator;
                case ("BottomGridFixedData"):
                    return TemplateElementType.BottomGridFixedData;
                case ("StandardButtonActions"):
                    return TemplateElementType.StandardButtonActions;
                case ("EnterButtonAction"):
                    return TemplateElementType.EnterButtonAction;
                case ("CancelButtonAction"):
                    return TemplateElementType.CancelButtonAction;
                case ("AddLinesButtonAction"):
                    return TemplateElementType.AddLinesButtonAction;
                case ("ProgramName"):
                    return TemplateElementType.ProgramName;
                case ("ErrorViewer"):
                    return TemplateElementType.ErrorViewer;
                case ("FormNodeElements"):
                    return TemplateElementType.FormNodeElements;
                case ("FormSeparator"):
                    return TemplateElementType.FormSeparator;
                case ("EditAction"):
                    return TemplateElementType.EditAction;
				case ("HelpTitle"):
					return TemplateElementType.HelpTitle;
				case ("HelpMainContent"):
					return TemplateElementType.HelpMainContent;
				case ("HelpRelatedContent"):
					return TemplateElementType.HelpRelatedContent;
				case ("HelpRelatedLinks"):
					return TemplateElementType.HelpRelatedLinks;
				case ("ViewTabs"):
                    return TemplateElementType.ViewTabs;
                case ("ViewTabComponent"):
                    return TemplateElementType.ViewTabComponent;
                case ("Search"):
                    return TemplateElementType.Search;
                case ("FixedDataSection"):
                    return TemplateElementType.FixedDataSection;
                // The string "ComboActions" maps to the enum member CombosActions.
                case ("ComboActions"):
                    return TemplateElementType.CombosActions;
                default:
                    return TemplateElementType.None;
            }
        }
        /// <summary>
        /// Only meaningful after GetObjectVariables has run on the smart-device platform; otherwise
        /// it stays 0.
        /// </summary>
        public Int32 MaxVarId
        {
            get { return m_MaxVarId; }
        }
	}
}
