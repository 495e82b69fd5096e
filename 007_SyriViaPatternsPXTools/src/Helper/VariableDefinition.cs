/*
 * Describes one variable to generate: a name, a description and one of three type sources, checked
 * in this order: a domain name, an attribute name, or an explicit type with user type, length,
 * decimals and other settings. ToKMW turns the definition into variable text through the Variables
 * helpers. ReturnType and IsEnumerated resolve the type source against a KB model. A definition
 * built from an XML node only stores that node, for ObjectVariables.ToXml.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Udm.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;

using Artech.Common.Properties;
using Artech.Architecture.BL.Framework;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Genexus.Common;
using Artech.Genexus.Common.CustomTypes;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Genexus.Common.Types;
using Artech.Genexus.Common.Helpers;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

using UI = Artech.Architecture.UI.Framework.Services.UIServices;

namespace SyriVia.Patterns.PXTools.Helper
{
public class VariableDefinition
{
  private int m_Decimals;
  private int m_DimensionColumns;
  private int m_DimensionRows;
  private int m_Length;
  private bool m_Signed;
  private bool m_Collection;
  private bool m_IsPassword;
  private XmlNode m_Node;
  /// <summary>
  /// An empty string marks each name as unset, and the checks compare with string.Empty, so a null
  /// would count as set.
  /// </summary>
  private string m_BasedOnAttribute = "";
  private string m_BasedOnDomain = "";
  private string m_Description = "";
  private string m_Name = "";
  private string m_Picture = "";
  private string m_UserType = "";
  /// <summary>
  /// Used only when neither a domain nor an attribute is set.
  /// </summary>
  private eDBType m_Type = eDBType.VARCHAR;
  private string m_InitialValue = "";

  public VariableDefinition ()
  {
  }

  /// <summary>
  /// Only the node is kept and the other fields stay at their defaults, so ToKMW on such a
  /// definition gives a VARCHAR variable with an empty name.
  /// </summary>
  public VariableDefinition (XmlNode varNode)
  {
    m_Node = varNode;
  }

  public static VariableDefinition CreateBitmap (string name, string title)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    def.Type = eDBType.BITMAP;
    return def;
  }

  public static VariableDefinition CreateBasedOn (string name, string title, string basedOn)
  {
    VariableDefinition def = new VariableDefinition ();
    def.Name = name;
    def.Description = title;
    if (basedOn.StartsWith ("_"))
    {
      def.BasedOnDomain = basedOn.Substring (1);
    }
    else
    {
      def.BasedOnAttributte = basedOn;
    }
    return def;
  }

  public static VariableDefinition CreateBasedOnDomain (string name, string title, string basedOnDomain)
  {
    // Always adds an underscore, so "Amount" gives domain Amount but "_Amount" gives domain
    // _Amount, unlike ObjectVariables.AddBasedOnDomain.
    return CreateBasedOn (name, title, "_" + basedOnDomain);
  }

  public eDBType ReturnType (KBModel model)
  {
    // A domain takes precedence over an attribute, and either over m_Type; a name that does not
    // resolve throws PatternApplicationException instead of falling back to the next source.
    if (m_BasedOnDomain != string.Empty)
    {
      Domain domain = Domain.Get (model, m_BasedOnDomain);
      if (domain != null)
        return domain.Type;
      throw new PatternApplicationException (string.Format ("The Domain defined in the variable {0} does not exist.", m_Name));
    }
    if (m_BasedOnAttribute != string.Empty)
    {
      Attribute attribute = Attribute.Get (model, m_BasedOnAttribute);
      if (attribute != null)
        return attribute.Type;
      throw new PatternApplicationException (string.Format ("The Attribute based in the variable {0} does not exist.", m_Name));
    }
    return m_Type;
  }

  public bool IsEnumerated (KBModel model)
  {
    if (m_BasedOnDomain != string.Empty)
    {
      Domain domain = Domain.Get (model, m_BasedOnDomain);
      return domain.IsEnumerated;
    }
    if (m_BasedOnAttribute != string.Empty)
    {
      Attribute attribute = Attribute.Get (model, m_BasedOnAttribute);
      // For an attribute, a non-null IDEnumDefinedValues property counts as enumerated.
      EnumValues values = (EnumValues)attribute.GetPropertyValue ("IDEnumDefinedValues");
      return values != null;
    }
    return false;
  }

  public string BasedOnAttributte
  {
    get { return m_BasedOnAttribute; }
    set { m_BasedOnAttribute = value; }
  }

  public string BasedOnDomain
  {
    get { return m_BasedOnDomain; }
    set { m_BasedOnDomain = value; }
  }

  public int Decimals
  {
    get { return m_Decimals; }
    set { m_Decimals = value; }
  }

  public string Description
  {
    get { return m_Description; }
    set { m_Description = value; }
  }

  public int DimensionColumns
  {
    get { return m_DimensionColumns; }
    set { m_DimensionColumns = value; }
  }

  public int DimensionRows
  {
    get { return m_DimensionRows; }
    set { m_DimensionRows = value; }
  }

  public int Length
  {
    get { return m_Length; }
    set { m_Length = value; }
  }

  public string Name
  {
    get { return m_Name; }
    set { m_Name = value; }
  }

  public string Picture
  {
    get { return m_Picture; }
    set { m_Picture = value; }
  }

  public bool Signed
  {
    get { return m_Signed; }
    set { m_Signed = value; }
  }

  public eDBType Type
  {
    get { return m_Type; }
    set { m_Type = value; }
  }

  public string UserType
  {
    get { return m_UserType; }
    set { m_UserType = value; }
  }

  public bool Collection
  {
    get { return m_Collection; }
    set { m_Collection = value; }
  }

  public string InitialValue
  {
    get { return m_InitialValue; }
    set { m_InitialValue = value; }
  }

  public bool IsPassword
  {
    get { return m_IsPassword; }
    set { m_IsPassword = value; }
  }

  public XmlNode Node
  {
    get { return m_Node; }
    set { m_Node = value; }
  }

  public string ToKMW ()
  {
    Dictionary<string, object> properties = new Dictionary<string, object> ();
    // Each optional property is added only when set, so a default definition passes an empty
    // dictionary.
    if (m_InitialValue != string.Empty)
      properties["ATT_INITIAL_VALUE"] = m_InitialValue;

    // Dimensions are emitted only when rows are non-zero: 5 rows and 0 columns give AttNumDim "1",
    // and 5 rows and 3 columns give "2"; columns without rows add nothing.
    if (m_DimensionRows != 0)
    {
      properties["AttRows"] = m_DimensionRows;
      properties["AttCols"] = m_DimensionColumns;
      if (m_DimensionColumns == 0)
        properties["AttNumDim"] = "1";
      else
        properties["AttNumDim"] = "2";
    }

    if (m_Picture != string.Empty)
      properties["ATT_PICTURE"] = m_Picture;

    if (m_Collection)
      properties["AttCollection"] = true;

    if (m_IsPassword)
      properties["IsPassword"] = true;

    // The branches follow the same precedence as ReturnType: domain, then attribute, then m_Type.
    if (m_BasedOnDomain != string.Empty)
      return Artech.Genexus.Common.Helpers.Variables.BasedOnDomain (m_Name, m_BasedOnDomain, properties);

    if (m_BasedOnAttribute != string.Empty)
      return Artech.Genexus.Common.Helpers.Variables.BasedOnAttribute (m_Name, m_BasedOnAttribute, properties);

    if (m_Type == eDBType.GX_SDT)
      return Artech.Genexus.Common.Helpers.Variables.Sdt (m_Name, m_UserType, properties);

    // External objects go through the same Sdt helper as SDT variables, with UserType as the type
    // name.
    if (m_Type == eDBType.GX_EXTERNAL_OBJECT)
      return Artech.Genexus.Common.Helpers.Variables.Sdt (m_Name, m_UserType, properties);

    if (m_Type == eDBType.GX_USRDEFTYP)
      return Artech.Genexus.Common.Helpers.Variables.Extended (m_Name, m_Description, m_UserType, properties);

    // Business components receive only the name and the transaction name, so the collected
    // properties, such as picture or initial value, are not passed.
    if (m_Type == eDBType.GX_BUSCOMP)
      return Artech.Genexus.Common.Helpers.Variables.BusinessComponent (m_Name, m_UserType);

    // Any other type, including the default VARCHAR, is written from type, length, decimals and
    // sign plus the collected properties.
    return Artech.Genexus.Common.Helpers.Variables.Basic (m_Name, m_Description, m_Type, m_Length, m_Decimals, m_Signed, properties);
  }
}
}
