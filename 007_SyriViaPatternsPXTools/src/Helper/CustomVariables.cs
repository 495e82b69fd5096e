using System;
using System.Collections;
using Artech.Genexus.Common;
using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
  /// <summary>
  /// Lista de Variables Custom.
  /// </summary>
  public class CustomVariables : IEnumerable
  {
    #region Fields
    /// <summary>
    /// Untyped storage. Every element is expected to be a CustomVariable, because the indexer and
    /// the loops cast each element to that type.
    /// </summary>
    private ArrayList a_CustomVariables = new ArrayList();
    #endregion

    #region IEnumerable Members
    /// <summary>
    /// Obtiene una Variable por Indice numerico.
    /// </summary>
    public CustomVariable this[int index]
    {
      // Throws when the index is out of range, and also when the element is not a CustomVariable.
      get{return (CustomVariable) a_CustomVariables[index];}
      set{a_CustomVariables[index]=value;}
    }
    /// <summary>
    /// Compares names ignoring case, for example "MyVar" matches "myvar". A null varName throws
    /// before the loop runs.
    /// </summary>
    public bool Contains(string varName)
    {
      string varNameLower = varName.ToLower();
      foreach (CustomVariable var in a_CustomVariables)
        if (var.Name.ToLower()==varNameLower)
          return true;
      return false;
    }
    /// <summary>
    /// Obtiene el Nombre original de la Variable que coincide con el nombre
    /// recibido en minúsculas.
    /// </summary>
    public string GetOriginalName(string varName)
    {
      string varNameLower = varName.ToLower();
      foreach (CustomVariable var in a_CustomVariables)
        if (var.Name.ToLower()==varNameLower)
          return var.Name;
      return "";
    }
    public IEnumerator GetEnumerator()
    {
      return a_CustomVariables.GetEnumerator();
    }
    #endregion

    #region ICollection Members

    /// <summary>
    /// Number of stored variables, duplicates included, because Add does not check for duplicates.
    /// </summary>
    public int Count
    {
      get{return a_CustomVariables.Count;}
    }

    #endregion

    #region IList Members

    /// <summary>
    /// Agrega una Variable a la lista.
    /// </summary>
    public int Add(CustomVariable value)
    {
      return a_CustomVariables.Add(value);
    }
    /// <summary>
    /// Inserta la Variable en la posición indicada de la lista.
    /// </summary>
    public void Insert(int index, CustomVariable value)
    {
      a_CustomVariables.Insert(index, value);
    }
    /// <summary>
    /// Indica si en la lista se encuentra un Variable ya agregada.
    /// </summary>
    public bool Contains(CustomVariable value)
    {
      bool huboRepetido = false;
      foreach (CustomVariable s in a_CustomVariables)
        if (s.NameLower == value.NameLower)
        {
          huboRepetido = true;
          break;
        }
      return huboRepetido;
    }
    /// <summary>
    /// Indica la posición de un Variable en la lista.
    /// </summary>
    public int IndexOf(CustomVariable value)
    {
      return a_CustomVariables.IndexOf(value);
    }
    /// <summary>
    /// Elimina todas las Variables de la lista.
    /// </summary>
    public void Clear()
    {
      a_CustomVariables.Clear();
    }
    /// <summary>
    /// Elimina un Variable de la lista.
    /// </summary>
    public void Remove(CustomVariable value)
    {
      a_CustomVariables.Remove(value);
    }
    /// <summary>
    /// Elimina la Variable en la posición indicada.
    /// </summary>
    public void RemoveAt(int index)
    {
      a_CustomVariables.RemoveAt(index);
    }

    #endregion
    
  }
  /// <summary>
  /// Variable Custom.
  /// </summary>
  public class CustomVariable
  {
    #region Fields
    /// <summary>
    /// Never null after construction through the constructors shown, which NameLower relies on.
    /// </summary>
    private string m_VarName;
    private XmlNode m_VarNode;
    private string m_Domain="";
    private string m_BasedOn="";
    private string m_SDT="";
    /// <summary>
    /// Defaults to a CHARACTER of length 4 with no decimals. These values are used when the node
    /// does not give a type, length or decimals.
    /// </summary>
    private eDBType m_Type = eDBType.CHARACTER;
    private int    m_Length=4;
    private int    m_Decimals=0;
    private bool   m_Signed=false;
    #endregion

    #region Constructors
    public CustomVariable(string varName)
    {
      m_VarName=varName;
    }
    public CustomVariable(string varName, XmlNode objNode)
    {
      m_VarName=varName;
      m_VarNode=objNode;
      // Every field is read from attributes of the XML node. Domain, SDT and basedOn are copied as
      // returned by AttributeValue.
      m_Domain = Global.AttributeValue(objNode, "domain");
      m_SDT    = Global.AttributeValue(objNode, "SDT");
      m_BasedOn= Global.AttributeValue(objNode, "basedOn");
      m_Type   = Variables.GetNodeDataType(objNode);
      // An empty attribute keeps the default. A non-numeric value, or one outside Int16 range,
      // makes the conversion throw.
      if (Global.AttributeValue(objNode,"length")!=string.Empty)
        m_Length = System.Convert.ToInt16(Global.AttributeValue(objNode,"length"));
      if (Global.AttributeValue(objNode,"decimals")!=string.Empty)
        m_Decimals = System.Convert.ToInt16(Global.AttributeValue(objNode,"decimals"));
      // Only the text "true", in any letter case, sets Signed. Any other value, including an empty
      // one, leaves it false.
      m_Signed = Global.AttributeValue(objNode,"signed").ToLower()=="true";
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Nombre de Variable Custom.
    /// </summary>
    public string Name
    {
      get {return m_VarName;}
      set {m_VarName=value;}
    }
    /// <summary>
    /// Nombre Xml de la Variable.
    /// </summary>
    public XmlNode XmlVarNode
    {
      get {return m_VarNode;}
      set {m_VarNode=value;}
    }
    /// <summary>
    /// Nombre de Variable en minúsculas.
    /// </summary>
    public string NameLower
    {
      // Computed on every read, so it follows changes made through Name.
      get {return m_VarName.ToLower();}
    }
    /// <summary>
    /// Dominio GX.
    /// </summary>
    public string Domain
    {
      get {return m_Domain;}
      set {m_Domain=value;}
    }
    /// <summary>
    /// SDT GX.
    /// </summary>
    public string SDT
    {
      get {return m_SDT;}
      set {m_SDT=value;}
    }
    /// <summary>
    /// Atributo GX.
    /// </summary>
    public string BasedOn
    {
      get {return m_BasedOn;}
      set {m_BasedOn=value;}
    }
    /// <summary>
    /// Tipo GX.
    /// </summary>
    public eDBType Type
    {
      get {return m_Type;}
      set {m_Type=value;}
    }
    /// <summary>
    /// Longitud GX.
    /// </summary>
    public int Length
    {
      get {return m_Length;}
      set {m_Length=value;}
    }
    /// <summary>
    /// Decimales GX.
    /// </summary>
    public int Decimals
    {
      get {return m_Decimals;}
      set {m_Decimals=value;}
    }
    /// <summary>
    /// Signed GX.
    /// </summary>
    public bool Signed
    {
      get {return m_Signed;}
      set {m_Signed=value;}
    }
    #endregion
  }
}
