/*
 * Builds the audit description of a transaction: which tables it touches, which attributes
 * identify a row in each, and which attributes are tracked as changed inputs. AuditoryLevels holds
 * one AuditoryLevel per table, keyed by table name, and always starts with the root level. Callers
 * feed attributes in through AddAttribute, which sends key attributes to the level's id list and
 * the rest to its input list. Each attribute is wrapped in an AuditoryData, which turns it into
 * expression text for its current or previous value, with the format chosen by the attribute's
 * database type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Parts;
using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Wraps one attribute, taken either from an XML node or from a transaction attribute, and
    /// renders expressions that convert its value to text.
    /// </summary>
    public class AuditoryData
    {
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Set only by the XML constructor; with it, the attribute is looked up by node name in the
        /// model each time its type is needed.
        /// </summary>
        private XmlNode m_Node;
        /// <summary>
        /// Set only by the transaction-attribute constructor, so the type can be read without a
        /// model lookup.
        /// </summary>
        private Artech.Genexus.Common.Objects.Attribute m_Attribute;
        private Artech.Architecture.Common.Objects.KBModel m_Model;

        public AuditoryData(XmlNode attNode, Artech.Architecture.Common.Objects.KBModel model)
        {
            m_Name = Global.NodeName(attNode);
            m_Description = Global.NodeDescription(attNode);
            m_Node = attNode;
            m_Model = model;
        }
        public AuditoryData(TransactionAttribute gxAtt)
        {
            m_Name = gxAtt.Name;
            m_Description = gxAtt.Structure.Description;
            m_Attribute = gxAtt.Attribute;
            m_Model = gxAtt.Model;
        }
        public string Name
        {
            get { return m_Name; }
        }
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        /// <summary>
        /// Uses the held attribute when there is one, otherwise looks the attribute up by node
        /// name; an unknown name gives UNKNOWN, which AuditoryLevel.AddInput uses to reject the
        /// input.
        /// </summary>
        public eDBType Type
        {
            get
            {
                if (m_Attribute != null)
                {
                    return m_Attribute.Type;
                }
                else
                {
                    Artech.Genexus.Common.Objects.Attribute att = Artech.Genexus.Common.Objects.Attribute.Get(m_Model, Global.NodeName(m_Node));
                    if (att != null)
                    {
                        return att.Type;
                    }
                    else
                    {
                        return eDBType.UNKNOWN;
                    }
                }
            }
        }
        /// <summary>
        /// Builds expression text, not a value, from the attribute's type. For example, a VARCHAR
        /// attribute named CustomerName gives "SubStr(CustomerName ,1 ,200)", so string values are
        /// cut to their first 200 characters. Dates use DToC, datetimes use TToC, booleans use
        /// ToString, and any other type is wrapped in Trim(Str(...)). When the attribute can't be
        /// found, the name with ToString is returned.
        /// </summary>
        public string Value
        {
            get
            {
                string value = "";
                Artech.Genexus.Common.Objects.Attribute att;
                if (m_Attribute != null)
                {
                    att = m_Attribute;
                }
                else
                {
                    att = Artech.Genexus.Common.Objects.Attribute.Get(m_Model, Global.NodeName(m_Node));
                }
                if (att != null)
                {
                    switch (att.Type)
                    {
                        case eDBType.GX_EF_CHARACTER:
                            value = "SubStr(" + m_Name + " ,1 ,200)";
                            break;
                        case eDBType.GX_EF_VARCHAR:
                            value = "SubStr(" + m_Name + " ,1 ,200)";
                            break;
                        case eDBType.GX_EF_LONGVARCHAR:
                            value = "SubStr(" + m_Name + " ,1 ,200)";
                            break;
                        case eDBType.GX_EF_DATE:
                            value = "DToC(" + m_Name + ")";
                            break;
                        case eDBType.GX_EF_DATETIME:
                            value = "TToC(" + m_Name + ")";
                            break;
                        case eDBType.GX_EF_BOOLEAN:
                            value = m_Name + ".ToString()";
                            break;
                        default:
                            value = "Trim(Str(" + m_Name + "))";
                            break;
                    }
                }
                else
                {
                    value = m_Name + ".ToString()";
                }

                return value;
            }
        }
        /// <summary>
        /// Same text as Value, so the new value is the attribute's current value.
        /// </summary>
        public string NewValue
        {
            get { return Value; }
        }
        /// <summary>
        /// Mirrors Value but wraps the name in Old(), so a DATE attribute InvoiceDate gives
        /// "DToC(Old(InvoiceDate))". When the attribute can't be resolved, it falls back to the
        /// same text Value returns.
        /// </summary>
        public string OldValue
        {
            get
            {
                string value;
                Artech.Genexus.Common.Objects.Attribute att = null;
                if (m_Attribute != null)
                {
                    att = m_Attribute;
                }
                else
                {
                    att = Artech.Genexus.Common.Objects.Attribute.Get(m_Model, Global.NodeName(m_Node));
                }
                if (att != null)
                {
                    switch (att.Type)
                    {
                        case eDBType.GX_EF_CHARACTER:
                            value = "SubStr(Old(" + m_Name + ") ,1 ,200)";
                            break;
                        case eDBType.GX_EF_VARCHAR:
                            value = "SubStr(Old(" + m_Name + ") ,1 ,200)";
                            break;
                        case eDBType.GX_EF_LONGVARCHAR:
                            value = "SubStr(Old(" + m_Name + ") ,1 ,200)";
                            break;
                        case eDBType.GX_EF_DATE:
                            value = "DToC(Old(" + m_Name + "))";
                            break;
                        case eDBType.GX_EF_DATETIME:
                            value = "TToC(Old(" + m_Name + "))";
                            break;
                        case eDBType.GX_EF_BOOLEAN:
                            // Booleans apply ToString to Old(), as Value does.
                            value = "Old(" + m_Name + ").ToString()";
                            break;
                        default:
                            value = "Trim(Str(Old(" + m_Name + ")))";
                            break;
                    }
                }
                else
                {
                    value = m_Name + ".ToString()";
                }

                return value;
            }
        }
    }

    /// <summary>
    /// Audit data for one table of the transaction: the attributes that identify a row (Ids) and
    /// the attributes whose changes are tracked (Inputs).
    /// </summary>
    public class AuditoryLevel
    {
        private bool m_FirstLevel = false;
        private string m_Name = "";
        private string m_Description = "";
        private string m_ReferenceAttribute = "";
        /// <summary>
        /// Holds AuditoryData items that passed the type filter in AddInput, in the order they were
        /// added.
        /// </summary>
        private ArrayList m_Inputs = new ArrayList();
        /// <summary>
        /// Holds AuditoryData items, with names kept unique by AddId(XmlNode). The level's primary
        /// key comes first, then any extra keys.
        /// </summary>
        private ArrayList m_Ids = new ArrayList();

        /// <summary>
        /// Seeds the ids with the level's primary key, then adds each child of the keys node whose
        /// name is an attribute of this level. A key that repeats a primary key attribute only
        /// replaces that id's description.
        /// </summary>
        public AuditoryLevel(TransactionLevel gxLevel, bool isFirstLevel, XmlNode keys)
        {
            m_Name = gxLevel.AssociatedTable.Name;
            m_Description = gxLevel.AssociatedTable.Description;
            m_FirstLevel = isFirstLevel;
            foreach (TransactionAttribute gxAtt in gxLevel.PrimaryKey)
            {
                AddId(gxAtt);
            }
            if (keys != null)
            {
                foreach (XmlNode key in keys.ChildNodes)
                {
                    if (IsInLevel(Global.NodeName(key), gxLevel))
                    {
                        AddId(key, gxLevel.Transaction.Model);
                    }
                }
            }
        }
        /// <summary>
        /// Deduplicates by name: a new name is appended, while an existing id only has its
        /// description replaced by the node's description.
        /// </summary>
        public void AddId(XmlNode idNode, Artech.Architecture.Common.Objects.KBModel model)
        {
            AuditoryData id = IdData(Global.NodeName(idNode));
            if (id == null)
            {
                id = new AuditoryData(idNode, model);
                m_Ids.Add(id);
            }
            else
            {
                id.Description = Global.NodeDescription(idNode);
            }
        }
        /// <summary>
        /// Appends without a duplicate check; it is called only from the constructor, over the
        /// primary key.
        /// </summary>
        private void AddId(TransactionAttribute idAtt)
        {
            AuditoryData id = new AuditoryData(idAtt);
            m_Ids.Add(id);
        }
        /// <summary>
        /// Inputs of type IMAGE, BITMAP or UNKNOWN are dropped silently. The first input accepted
        /// becomes the reference attribute. Type is read once per comparison, so node-based data
        /// may be looked up in the model more than once.
        /// </summary>
        public void AddInput(AuditoryData inputData)
        {
            if (inputData.Type != eDBType.IMAGE
                && inputData.Type != eDBType.BITMAP
                && inputData.Type != eDBType.UNKNOWN)
            {
                m_Inputs.Add(inputData);
                if (m_ReferenceAttribute == string.Empty)
                {
                    m_ReferenceAttribute = inputData.Name;
                }
            }
        }
        private AuditoryData IdData(string idName)
        {
            foreach (AuditoryData id in m_Ids)
            {
                if (id.Name == idName)
                {
                    return id;
                }
            }
            return null;
        }
        private static bool IsInLevel(string attName, TransactionLevel level)
        {
            foreach (TransactionAttribute ta in level.Attributes)
            {
                if (ta.Name == attName)
                {
                    return true;
                }
            }
            return false;
        }

        public string Name
        {
            get { return m_Name; }
        }
        public string Description
        {
            get { return m_Description; }
        }
        /// <summary>
        /// Returns the name of the first accepted input; if there is none, it returns the name of
        /// the first id.
        /// </summary>
        public string ReferenceAttribute
        {
            get
            {
                if (m_ReferenceAttribute != string.Empty)
                {
                    return m_ReferenceAttribute;
                }
                else if (m_Ids[0] != null)
                {
                    return ((AuditoryData)m_Ids[0]).Name;
                }
                else
                {
                    return "";
                }
            }
        }
        public bool IsFirstLevel
        {
            get { return m_FirstLevel; }
        }
        public ArrayList Inputs
        {
            get { return m_Inputs; }
        }
        public ArrayList Ids
        {
            get { return m_Ids; }
        }
    }

    /// <summary>
    /// Ordered collection of AuditoryLevel objects for one transaction, with at most one level per
    /// table name when levels are added through AddLevel.
    /// </summary>
    public class AuditoryLevels : IEnumerable
    {
        private Transaction m_GXTransaction;
        private XmlNode m_TransactionNode;
        private ArrayList m_List = new ArrayList();

        /// <summary>
        /// The root level is added at once, so FirstLevel is found unless it is later removed
        /// through Clear, Remove or RemoveAt.
        /// </summary>
        public AuditoryLevels(Transaction gxTrn, XmlNode trnNode)
        {
            m_GXTransaction = gxTrn;
            m_TransactionNode = trnNode;
            AddLevel(gxTrn.Structure.Root);
        }

        /// <summary>
        /// Idempotent per table name: it returns the existing level or creates one. A level is
        /// first when its table is the root level's table. Each new level reads the transaction
        /// node's "keys" child, which may be absent.
        /// </summary>
        public AuditoryLevel AddLevel(TransactionLevel gxLevel)
        {
            AuditoryLevel level;
            string name = gxLevel.AssociatedTable.Name;
            if (!HasLevel(name))
            {
                bool first = name == m_GXTransaction.Structure.Root.AssociatedTable.Name;
                level = new AuditoryLevel(gxLevel, first, m_TransactionNode.SelectSingleNode("keys"));
                m_List.Add(level);
            }
            else
            {
                level = Level(name);
            }
            return level;
        }
        private void AddInput(TransactionLevel gxLevel, XmlNode inputNode)
        {
            AuditoryLevel level = AddLevel(gxLevel);
            AuditoryData input = new AuditoryData(inputNode, gxLevel.Transaction.Model);
            level.AddInput(input);
        }
        private void AddInput(TransactionLevel gxLevel, TransactionAttribute inputAtt)
        {
            AuditoryLevel level = AddLevel(gxLevel);
            AuditoryData input = new AuditoryData(inputAtt);
            level.AddInput(input);
        }
        public void AddId(TransactionLevel gxLevel, XmlNode idNode)
        {
            AuditoryLevel level = AddLevel(gxLevel);
            level.AddId(idNode, gxLevel.Transaction.Model);
        }
        /// <summary>
        /// An attribute is an id when it is in the primary key of any level of the structure, not
        /// just gxLevel. XML ids go through AddId, so a known id can get a new description.
        /// </summary>
        public void AddAttribute(TransactionLevel gxLevel, XmlNode attNode)
        {
            if (IsId(Global.NodeName(attNode)))
            {
                AddId(gxLevel, attNode);
            }
            else
            {
                AddInput(gxLevel, attNode);
            }
        }
        /// <summary>
        /// For a key attribute, only the level is created; its primary key ids were already added
        /// by the AuditoryLevel constructor.
        /// </summary>
        public void AddAttribute(TransactionLevel gxLevel, TransactionAttribute gxAtt)
        {
            if (IsId(gxAtt.Name))
            {
                AddLevel(gxLevel);
            }
            else
            {
                AddInput(gxLevel, gxAtt);
            }
        }
        private bool IsId(string attName)
        {
            return IsId(attName, m_GXTransaction.Structure.Root);
        }
        /// <summary>
        /// Depth-first search: it checks this level's primary key, then each child level in turn,
        /// and stops at the first match.
        /// </summary>
        private bool IsId(string attName, TransactionLevel gxLevel)
        {
            foreach (TransactionAttribute id in gxLevel.PrimaryKey)
            {
                if (id.Name == attName)
                {
                    return true;
                }
            }
            foreach (TransactionLevel childLevel in gxLevel.Levels)
            {
                if (IsId(attName, childLevel))
                {
                    return true;
                }
            }
            return false;
        }
        private bool HasLevel(string levelName)
        {
            foreach (AuditoryLevel level in m_List)
            {
                if (level.Name == levelName)
                {
                    return true;
                }
            }
            return false;
        }
        private AuditoryLevel Level(string levelName)
        {
            foreach (AuditoryLevel level in m_List)
            {
                if (level.Name == levelName)
                {
                    return level;
                }
            }
            return null;
        }

        public AuditoryLevel FirstLevel
        {
            get
            {
                foreach (AuditoryLevel level in m_List)
                {
                    if (level.IsFirstLevel)
                    {
                        return level;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Builds a new list on every call, holding every level except the first, in insertion
        /// order.
        /// </summary>
        public ArrayList SubLevels
        {
            get
            {
                ArrayList sublevels = new ArrayList();
                foreach (AuditoryLevel level in m_List)
                {
                    if (!level.IsFirstLevel)
                    {
                        sublevels.Add(level);
                    }
                }
                return sublevels;
            }
        }

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}
		
		/// <summary>
		/// The list methods below work directly on the underlying list and bypass the per-name
		/// check that AddLevel applies.
		/// </summary>
		public void Insert(int index, AuditoryLevel value)
		{
			m_List.Insert(index, value);
		}
		
		public bool Contains(AuditoryLevel value)
		{
			return m_List.Contains(value);
		}
		
		public int IndexOf(AuditoryLevel value)
		{
			return m_List.IndexOf(value);
		}
		
		public void Clear()
		{
			m_List.Clear();
		}
		
		public void Remove(AuditoryLevel value)
		{
			m_List.Remove(value);
		}
		
		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}		
    }
}
