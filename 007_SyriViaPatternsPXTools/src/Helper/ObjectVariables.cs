/*
 * Collects variable definitions in insertion order and turns them into other forms. Each Add
 * method builds one VariableDefinition from a name, a title and type information, then appends it
 * to the shared list. ToKMW and ToSDKMW concatenate each definition's ToKMW text, and
 * ToTransaction creates or updates matching variables on a transaction. ToXml writes out again the
 * XML nodes that definitions carry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Types;
using Artech.Architecture.BL.Framework.Services;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXTools.Helper
{
public sealed class ObjectVariables : IEnumerable
{
  /// <summary>
  /// Holds only VariableDefinition items, since every add path takes or builds one; order is kept
  /// and duplicate names are not checked.
  /// </summary>
  private ArrayList m_List = new ArrayList ();

  /// <summary>
  /// Indexed by the integer value of ExtendedType, so the entry order must follow that enum; the 27
  /// entries cover indexes 0 to 26, and any other value throws IndexOutOfRangeException.
  /// TransactionVariables reads this table the same way.
  /// </summary>
  public static string[] ExtendedTypeString = new string[] {
    "MailMessage", "XmlWriter", "XmlReader", "HttpClient", "HttpResponse", "HttpRequest",
    "MailRecipient", "SmtpSession", "Pop3Session", "OutlookSession", "MapiSession",
    "WordDocument", "ExcelDocument", "WebSession", "WebWrapper", "Window", "DbConnection",
    "Location", "File", "Directory", "LdapClient", "Properties", "QueueMessage", "Queue", "Expression", "Blob", "IGxAutentication"
  };

  public ObjectVariables ()
  {
  }

  public void Add (VariableDefinition var)
  {
    m_List.Add (var);
  }

  public VariableDefinition AddBasedOn (string name, string title, string basedOn)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    // A leading underscore selects a domain and is stripped, so "_Amount" sets domain Amount,
    // while "CustomerId" sets attribute CustomerId; a null basedOn throws.
    if (basedOn.StartsWith ("_"))
    {
      def.BasedOnDomain = basedOn.Substring (1);
    }
    else
    {
      def.BasedOnAttributte = basedOn;
    }
    m_List.Add (def);
    return def;
  }

  public VariableDefinition AddBasedOnAttribute (string name, string title, string attribute)
  {
    return AddBasedOn (name, title, attribute);
  }

  public VariableDefinition AddBasedOnDomain (string name, string title, string domain)
  {
    // The underscore is added only when missing, so "Amount" and "_Amount" both end up as domain
    // Amount.
    if (domain.StartsWith ("_"))
      return AddBasedOn (name, title, domain);
    return AddBasedOn (name, title, "_" + domain);
  }

  public VariableDefinition AddCommon (string name, string title, eDBType type)
  {
    // The shorter overloads default to length 0, no decimals, unsigned and an empty picture.
    return AddCommon (name, title, type, 0, 0, false, "");
  }

  public VariableDefinition AddCommon (string name, string title, eDBType type, int length)
  {
    return AddCommon (name, title, type, length, 0, false, "");
  }

  public VariableDefinition AddCommon (string name, string title, eDBType type, int length, int decimals)
  {
    return AddCommon (name, title, type, length, decimals, false, "");
  }

  public VariableDefinition AddCommon (string name, string title, eDBType type, int length, int decimals, bool signed, string picture)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    def.Type = type;
    def.Length = length;
    def.Decimals = decimals;
    def.Signed = signed;
    def.Picture = picture;
    m_List.Add (def);
    return def;
  }

  public VariableDefinition AddExtendedType (string name, string title, ExtendedType type)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    def.Type = eDBType.GX_USRDEFTYP;
    // Stored as a user-defined type whose name comes from the lookup table above.
    def.UserType = ExtendedTypeString[(int)type];
    m_List.Add (def);
    return def;
  }

  public VariableDefinition AddSDT (string name, string title, string sdtName)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    def.Type = eDBType.GX_SDT;
    def.UserType = sdtName;
    m_List.Add (def);
    return def;
  }

  public VariableDefinition AddExternalObject (string name, string title, string externalObjectName)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    def.Type = eDBType.GX_EXTERNAL_OBJECT;
    def.UserType = externalObjectName;
    m_List.Add (def);
    return def;
  }

  public VariableDefinition AddBusinessComponent (string name, string transactionName)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Type = eDBType.GX_BUSCOMP;
    def.UserType = transactionName;
    m_List.Add (def);
    return def;
  }

  public string ToKMW ()
  {
    string result = "";
    foreach (VariableDefinition def in m_List)
    {
      result += def.ToKMW ();
    }
    return result;
  }

  public string ToSDKMW (int maxVarId)
  {
    string result = "";
    foreach (VariableDefinition def in m_List)
    {
      result += def.ToKMW ();
    }

    XmlDocument doc = new XmlDocument ();
    // With no resolver, loading fetches no external resources.
    doc.XmlResolver = null;
    // The fragments are wrapped in one root element because LoadXml needs a single root, and
    // returning InnerXml drops that wrapper again.
    result = "<Variables>" + result + "</Variables>";
    doc.LoadXml (result);

    XmlNode root = doc.SelectSingleNode ("Variables");
    // Ids continue after maxVarId, so with maxVarId 10 and three definitions the nodes get Ids 11,
    // 12 and 13. Because maxVarId is passed by value, the caller's count does not advance.
    foreach (XmlNode node in root.ChildNodes)
    {
      maxVarId++;
      XmlAttribute idAttribute = doc.CreateAttribute ("Id");
      idAttribute.Value = maxVarId.ToString ();
      node.Attributes.Append (idAttribute);
    }
    return root.InnerXml;
  }

  public void ToTransaction (Transaction transaction)
  {
    foreach (VariableDefinition def in m_List)
    {
      // Matching is by name: a missing variable is created, and an existing one is updated in
      // place.
      Variable var = transaction.Variables.GetVariable (def.Name);
      if (var == null) {
        //create variable
        Variable nvar = new Variable (transaction.Variables);
        nvar.Name = def.Name;
        nvar.Description = "context";
        // Only domain-based definitions are typed from the domain; every other definition,
        // including one based on an attribute, is typed by parsing its UserType text with
        // DataType.ParseInto.
        if (def.BasedOnDomain != "")
        {
          nvar.Type = eDBType.GX_DOMAIN;
          nvar.DomainBasedOn = Domain.Get (transaction.Structure.Model, def.BasedOnDomain);
          transaction.Variables.Variables.Add (nvar);
        }
        else
        {
          transaction.Variables.Variables.Add (nvar);
          if (def != null)
            DataType.ParseInto (transaction.Model, def.UserType, nvar);
        }
      }
      else if (def.BasedOnDomain != "")
      {
        var.Type = eDBType.GX_DOMAIN;
        var.DomainBasedOn = Domain.Get (transaction.Structure.Model, def.BasedOnDomain);
      }
      else
      {
        var.Description = "context";
        DataType.ParseInto (transaction.Model, def.UserType, var);
      }
    }
  }

  public string ToXml (KBModel model)
  {
    string result = "";
    foreach (VariableDefinition def in m_List)
    {
      // Only definitions that carry an XML node contribute and the rest are skipped, so the result
      // can be empty.
      if (def.Node != null)
      {
        // The node is cloned so the stored node keeps its original name and attribute values.
        XmlNode node = def.Node.Clone ();
        // A leading & is dropped from the name, so "&Count" is written as "Count".
        if (Global.NodeName (node).StartsWith ("&"))
        {
          node.Attributes["name"].Value = Global.NodeName (node).Substring (1);
        }
        // The domain, basedOn and externalObject attributes are each passed to XmlFix.RestoreGuid
        // with the model before the node text is appended.
        XmlFix.RestoreGuid (node.Attributes["domain"], model);
        XmlFix.RestoreGuid (node.Attributes["basedOn"], model);
        XmlFix.RestoreGuid (node.Attributes["externalObject"], model);
        result += node.OuterXml;
      }
    }
    return result;
  }

  /// <summary>
  /// Yields the definitions in insertion order; changing the list during the loop makes the
  /// enumerator throw.
  /// </summary>
  public IEnumerator GetEnumerator ()
  {
    return m_List.GetEnumerator ();
  }

  public int Count
  {
    get { return m_List.Count; }
  }

  public bool Contains (VariableDefinition value)
  {
    return m_List.Contains (value);
  }

  public bool Contains (string varName)
  {
    // Matching ignores case, so "total" finds a definition named "Total"; a null name throws.
    varName = varName.ToLower ();
    foreach (VariableDefinition def in m_List)
    {
      if (def.Name.ToLower () == varName)
        return true;
    }
    return false;
  }

  public int IndexOf (VariableDefinition value)
  {
    return m_List.IndexOf (value);
  }

  public void Clear ()
  {
    m_List.Clear ();
  }

  public void Remove (VariableDefinition value)
  {
    m_List.Remove (value);
  }

  public void RemoveAt (int index)
  {
    m_List.RemoveAt (index);
  }
}
}
