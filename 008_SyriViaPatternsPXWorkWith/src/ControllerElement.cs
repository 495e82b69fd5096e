/*
 * Models a controller node: a name, previous code, optional parameters, conditional calls,
 * variables and documentation, which are copied to and from a PatternInstanceElement of type
 * "Controller". Name and PreviousCode each have a flag that records whether the value was set
 * explicitly. SaveTo writes these as attributes only when they are explicit. LoadFrom resets
 * through Initialize and rebuilds each part by child-node name. The Parameters and
 * ConditionalCalls setters point the assigned element back here. GetElement resolves a path by
 * consuming segments and delegating to the matching part.
 */
using System;
using System.Collections.Generic;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using Artech.Common.Properties;
using Artech.Common.Collections;

using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
  public class ControllerElement : IPXWorkWithInstanceElement
  {
    #region Miembros protegidos

    protected string m_ElementName;

    private string m_Name;
    /// <summary>
    /// True while Name holds the "&lt;default&gt;" placeholder. The setter clears it, and LoadFrom
    /// takes its value from the attribute's default state.
    /// </summary>
    private bool m_IsNameDefault;

    private string m_PreviousCode;
    /// <summary>
    /// Same role for PreviousCode, whose default is the empty string.
    /// </summary>
    private bool m_IsPreviousCodeDefault;

    /// <summary>
    /// Null until it is assigned or loaded. SaveTo, Clone and GetElement all skip it when it is
    /// null.
    /// </summary>
    private ParametersElement m_Parameters;
    /// <summary>
    /// Non-null after Initialize, and its setter rejects null, so SaveTo and Clone can use it
    /// without a check.
    /// </summary>
    private ConditionalCallsElement m_ConditionalCalls;
    private VariablesElement m_Variables;
    private DocumentationElement m_Documentation;

    private IPXWorkWithInstanceElement m_Parent;

    private string m_InternalPath;

    #endregion // Miembros protegidos

    #region Constructores

    /// <summary>
    /// Inicializa una nueva instancia de la clase <see cref="ControllerElement"/>.
    /// </summary>
    public ControllerElement()
    {
      Initialize();
    }

    #endregion // Constructores

    #region Inicialización

    /// <summary>
    /// Puts the object back in its empty state. Both values are marked as default, Parameters
    /// becomes null, and new conditional-call, variable and documentation elements are created with
    /// this object as their Parent. LoadFrom calls this again, so loading replaces the content.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";
      m_Name = "<default>";
      m_IsNameDefault = true;
      m_PreviousCode = "";
      m_IsPreviousCodeDefault = true;

      m_Parameters = null;
      m_ConditionalCalls = new ConditionalCallsElement();
      m_ConditionalCalls.Parent = this;
      m_Variables = new VariablesElement();
      m_Variables.Parent = this;
      m_Variables.ElementName = "variables";
      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }

    #endregion // Inicialización

    #region Propiedades

    /// <summary>
    /// Resolved up the Parent chain, so it needs Parent to be assigned.
    /// </summary>
    public PXWorkWithInstance Instance
    {
      get { return Parent.Instance; }
    }

    public IPXWorkWithInstanceElement Parent
    {
      get { return m_Parent; }
      internal set { m_Parent = value; }
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
    {
      get { return Parent; }
    }

    internal string ElementName
    {
      get { return m_ElementName; }
    }

    public string Name
    {
      get { return m_Name; }
      // Any assignment counts as explicit, even the same text or "<default>", so SaveTo will then
      // write a "name" attribute.
      set { m_Name = value; m_IsNameDefault = false; }
    }

    public string PreviousCode
    {
      get { return m_PreviousCode; }
      // As with Name, any assignment marks the value explicit so that it is saved.
      set { m_PreviousCode = value; m_IsPreviousCodeDefault = false; }
    }

    public ParametersElement Parameters
    {
      get { return m_Parameters; }
      // The setter sets value.Parent, so the assigned value must be non-null.
      set
      {
        m_Parameters = value;
        m_Parameters.Parent = this;
      }
    }

    public ConditionalCallsElement ConditionalCalls
    {
      get { return m_ConditionalCalls; }
      set
      {
        // Refusing null keeps the invariant that this part is always present.
        if (value == null)
          throw new ArgumentNullException("value");
        m_ConditionalCalls = value;
        m_ConditionalCalls.Parent = this;
      }
    }

    public VariablesElement Variables
    {
      get { return m_Variables; }
    }

    public DocumentationElement Documentation
    {
      get { return m_Documentation; }
    }

    #endregion // Propiedades

    #region Métodos

    /// <summary>
    /// Adds an empty variable to the variables element and returns it.
    /// </summary>
    public VariableElement AddVariable()
    {
      VariableElement variable = new VariableElement();
      m_Variables.Add(variable);
      return variable;
    }

    public VariableElement AddVariable(string name)
    {
      VariableElement variable = new VariableElement(name);
      m_Variables.Add(variable);
      return variable;
    }

    /// <summary>
    /// Matches with string ==, which is ordinal and case-sensitive. When names repeat, the earliest
    /// variable in list order is returned.
    /// </summary>
    public VariableElement FindVariable(string name)
    {
      return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
    }

    public DocumentationContentElement AddDocumentationContent()
    {
      DocumentationContentElement documentationContent = new DocumentationContentElement();
      m_Documentation.Add(documentationContent);
      return documentationContent;
    }

    #endregion // Métodos

    #region Serialización

    public string InternalPath
    {
      get { return m_InternalPath; }
      internal set { m_InternalPath = value; }
    }

    /// <summary>
    /// Rebuilds the object from a node of type "Controller". A "parameters" or "conditionalCalls"
    /// child replaces the current object through its setter, so if such a node repeats, the last
    /// one wins. Every child under "variables" becomes a variable, and every child under
    /// "documentation" becomes a content item, whatever their own names are. Any other child name
    /// is skipped.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
      InternalPath = element.InternalPath;
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "Controller")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Controller"));
      Initialize();
      m_ElementName = element.Name;
      // Reads the value and its default state as a pair. A value the user never set then stays
      // default, and SaveTo leaves it off the node again.
      m_Name = element.Attributes.GetPropertyValue<string>("name");
      m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
      m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
      m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");

      foreach (PatternInstanceElement childElement in element.Children)
      {
        switch (childElement.Name)
        {
          case "parameters":
            ParametersElement parameters = new ParametersElement();
            parameters.LoadFrom(childElement);
            Parameters = parameters;
            break;
          case "conditionalCalls":
            ConditionalCallsElement conditionalCalls = new ConditionalCallsElement();
            conditionalCalls.LoadFrom(childElement);
            ConditionalCalls = conditionalCalls;
            break;
          case "variables":
            foreach (PatternInstanceElement variablesChildElement in childElement.Children)
            {
              VariableElement variable = new VariableElement();
              variable.LoadFrom(variablesChildElement);
              Variables.Add(variable);
            }
            break;
          case "documentation":
            foreach (PatternInstanceElement documentationChildElement in childElement.Children)
            {
              DocumentationContentElement documentationContent = new DocumentationContentElement();
              documentationContent.LoadFrom(documentationChildElement);
              Documentation.Add(documentationContent);
            }
            break;
        }
      }
    }

    /// <summary>
    /// Clears the node, then writes attributes, parameters, conditional calls, variables and
    /// documentation in that order. The "parameters" child is added only when Parameters is not
    /// null. The "variables" and "documentation" container nodes are created only when they have
    /// items.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "Controller")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Controller"));

      element.Initialize();
      // Set silently before writing and reset silently at the end, so for the whole write the node
      // carries this flag. The two steps belong together.
      element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

      SaveAttribute(element, "name", m_Name, m_IsNameDefault);
      SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
      PatternInstanceElement parametersElement;
      if (m_Parameters != null)
      {
        parametersElement = element.Children.AddNewElement("parameters");
        m_Parameters.SaveTo(parametersElement);
      }
      PatternInstanceElement conditionalCallsElement;
      if (m_ConditionalCalls != null)
      {
        // This node is looked up by name rather than added with AddNewElement.
        // ConditionalCallsElement.SaveTo throws unless the node it gets has type
        // "ConditionalCalls".
        conditionalCallsElement = element.Children["conditionalCalls"];
        m_ConditionalCalls.SaveTo(conditionalCallsElement);
      }
      PatternInstanceElement variablesChildElement;
      if (m_Variables != null)
      {
        // With two variables, this writes one "variables" node holding two "variable" children.
        // With none, no "variables" node is written, and the loop below does nothing.
        if (m_Variables.Count > 0)
        {
          element.Children.AddNewElement("variables");
        }
        foreach (VariableElement variable in Variables)
        {
          variablesChildElement = element.Children["variables"].Children.AddNewElement("variable");
          variable.SaveTo(variablesChildElement);
        }
      }
      PatternInstanceElement documentationChildElement;
      if (m_Documentation != null)
      {
        if (m_Documentation.Count > 0)
        {
          element.Children.AddNewElement("documentation");
        }
        foreach (DocumentationContentElement documentationContent in Documentation)
        {
          documentationChildElement = element.Children["documentation"].Children.AddNewElement("content");
          documentationContent.SaveTo(documentationChildElement);
        }
      }
      // Recorded after writing, so it points to the node just saved.
      InternalPath = element.InternalPath;
      element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if (!isAttDefault && attValue != null)
        element.Attributes[attName] = attValue;
    }

    #endregion // Serialización

    #region Clonación

    /// <summary>
    /// Makes a deep copy. Name and PreviousCode are copied through their setters, so the copy marks
    /// both as explicit even where the source had defaults, and its SaveTo will write both
    /// attributes. Parameters are cloned only when present. Parent, element name and InternalPath
    /// are not copied.
    /// </summary>
    public ControllerElement Clone()
    {
      ControllerElement element = new ControllerElement();

      element.Name = Name;
      element.PreviousCode = PreviousCode;
      if (Parameters != null)
        element.Parameters = Parameters.Clone();
      element.ConditionalCalls = ConditionalCalls.Clone();
      foreach (VariableElement variable in Variables)
      {
        element.Variables.Add(variable.Clone());
      }
      foreach (DocumentationContentElement documentationContent in Documentation)
      {
        element.Documentation.Add(documentationContent.Clone());
      }
      return element;
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
            return this.Clone();
    }

    #endregion // Clonación

    /// <summary>
    /// Consumes the caller's list in place. For "parameters" and "conditionalCalls" the whole
    /// remaining path is handed down and the segment index is ignored. "variables" and
    /// "documentation" take two levels: a bare segment returns the container, otherwise the next
    /// segment must be "variable" or "content" and its index picks the item.
    /// </summary>
    internal object GetElement(List<string> path)
    {
      if (path.Count == 0)
        return this;

      string childName;
      int chilldIndex;
      PXWorkWithInstance.ParseChildPath(path[0], out childName, out chilldIndex);
      path.RemoveAt(0);

      string childName2;
      int chilldIndex2;

      string childName3;
      int chilldIndex3;

      switch (childName)
      {
        case "parameters":
          if (Parameters != null)
            return Parameters.GetElement(path);
          break;
        case "conditionalCalls":
          if (ConditionalCalls != null)
            return ConditionalCalls.GetElement(path);
          break;
        case "variables":
          if (path.Count == 0)
            return Variables;
          PXWorkWithInstance.ParseChildPath(path[0], out childName2, out chilldIndex2);
          if (childName2 != "variable")
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", (childName + "/" + childName2), GetType()));
          path.RemoveAt(0);
          if (Variables != null && chilldIndex2 >= 0 && chilldIndex2 < Variables.Count)
          {
            return Variables[chilldIndex2].GetElement(path);
          }
          break;
        case "documentation":
          if (path.Count == 0)
            return Documentation;
          PXWorkWithInstance.ParseChildPath(path[0], out childName3, out chilldIndex3);
          if (childName3 != "content")
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", (childName + "/" + childName3), GetType()));
          path.RemoveAt(0);
          if (Documentation != null && chilldIndex3 >= 0 && chilldIndex3 < Documentation.Count)
          {
            return Documentation[chilldIndex3].GetElement(path);
          }
          break;
        default:
          // Any child name other than these four is an error, not a null result.
          throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
      }
      // Reached when Parameters is null or an item index is out of range.
      return null;
    }

    public override string ToString()
    {
      return "Controller";
    }
  }
}
