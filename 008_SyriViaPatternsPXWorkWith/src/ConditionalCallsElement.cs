/*
 * Keeps an ordered list of conditional-call child elements and a documentation element, and copies
 * them to and from a PatternInstanceElement of type "ConditionalCalls". LoadFrom first clears
 * everything through Initialize, then rebuilds the children from "conditionalCall" and
 * "documentation" nodes. SaveTo writes the same node names back in list order, so a save followed
 * by a load keeps both order and indexes. Every add to the call collection raises ItemAdded, and
 * its handler points the new child's Parent here. GetElement resolves a path by consuming its
 * front segment and handing the rest to the matching child.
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
  public class ConditionalCallsElement : IPXWorkWithInstanceElement
  {
    #region Miembros protegidos

    /// <summary>
    /// Node name taken from the loaded element. It stays "&lt;Unknown&gt;" after Initialize and in
    /// clones.
    /// </summary>
    protected string m_ElementName;

    /// <summary>
    /// Order here is insertion or load order. GetElement indexes into it with the index parsed from
    /// a "conditionalCall" segment.
    /// </summary>
    private BaseCollection<ConditionalCallElement> m_ConditionalCalls;
    private DocumentationElement m_Documentation;

    /// <summary>
    /// Owner in the element tree. Instance is reached through it, so it must be assigned before
    /// Instance is read.
    /// </summary>
    private IPXWorkWithInstanceElement m_Parent;

    /// <summary>
    /// Path of the PatternInstanceElement this object was last loaded from or saved to.
    /// </summary>
    private string m_InternalPath;

    #endregion // Miembros protegidos

    #region Constructores

    /// <summary>
    /// Inicializa una nueva instancia de la clase <see cref="ConditionalCallsElement"/>.
    /// </summary>
    public ConditionalCallsElement()
    {
      Initialize();
    }

    #endregion // Constructores

    #region Inicialización

    /// <summary>
    /// Replaces the call collection with a new, empty one and subscribes the handler to it, so a
    /// reload drops old calls instead of merging with them. The documentation element gets the name
    /// "documentation", the same child name that SaveTo and GetElement use.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";

      m_ConditionalCalls = new BaseCollection<ConditionalCallElement>();
      m_ConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionalCallElement>>(ConditionalCalls_ItemAdded);
      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }

    #endregion // Inicialización

    #region Propiedades

    /// <summary>
    /// Walks up the Parent chain one level at a time, so every ancestor up to the instance needs
    /// its parent set.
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

    public IBaseCollection<ConditionalCallElement> ConditionalCalls
    {
      get { return m_ConditionalCalls; }
    }

    public DocumentationElement Documentation
    {
      get { return m_Documentation; }
    }

    #endregion // Propiedades

    #region Métodos

    /// <summary>
    /// The ItemAdded handler runs inside Add, so the returned call already has its Parent set to
    /// this object.
    /// </summary>
    public ConditionalCallElement AddConditionalCall()
    {
      ConditionalCallElement conditionalCall = new ConditionalCallElement();
      m_ConditionalCalls.Add(conditionalCall);
      return conditionalCall;
    }

    public ConditionalCallElement AddConditionalCall(string condition)
    {
      ConditionalCallElement conditionalCall = new ConditionalCallElement(condition);
      m_ConditionalCalls.Add(conditionalCall);
      return conditionalCall;
    }

    /// <summary>
    /// Matches with string ==, which is ordinal and case-sensitive. When conditions repeat, the
    /// earliest call in list order is the one returned.
    /// </summary>
    public ConditionalCallElement FindConditionalCall(string condition)
    {
      return ConditionalCalls.Find(delegate(ConditionalCallElement conditionalCallElement) { return conditionalCallElement.Condition == condition; });
    }

    /// <summary>
    /// Fires on every Add to m_ConditionalCalls, including those in LoadFrom and Clone, so callers
    /// never set Parent on a call by hand.
    /// </summary>
    private void ConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<ConditionalCallElement> e)
    {
      e.Data.Parent = this;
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
    /// Only the children named "conditionalCall" and "documentation" are read, and any other name
    /// is skipped without error. Each child under "documentation" becomes one content item,
    /// whatever its own name is.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
      InternalPath = element.InternalPath;
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "ConditionalCalls")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ConditionalCalls"));
      // Resetting here makes loading replace the current content rather than append to it.
      Initialize();
      m_ElementName = element.Name;

      foreach (PatternInstanceElement childElement in element.Children)
      {
        switch (childElement.Name)
        {
          case "conditionalCall":
            ConditionalCallElement conditionalCall = new ConditionalCallElement();
            conditionalCall.LoadFrom(childElement);
            ConditionalCalls.Add(conditionalCall);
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
    /// element.Initialize clears the target node first. Each call is then written as a new
    /// "conditionalCall" child, in the same order that GetElement indexes. The "documentation" node
    /// is created only when at least one content item exists. Each item is then appended as a
    /// "content" child of that node, which is found by name.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "ConditionalCalls")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ConditionalCalls"));

      element.Initialize();
      PatternInstanceElement conditionalCallChildElement;
      if (m_ConditionalCalls != null)
      {
        foreach (ConditionalCallElement conditionalCall in ConditionalCalls)
        {
          conditionalCallChildElement = element.Children.AddNewElement("conditionalCall");
          conditionalCall.SaveTo(conditionalCallChildElement);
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
      // Set after writing, so the stored path is that of the node just saved.
      InternalPath = element.InternalPath;
      element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

    /// <summary>
    /// Writes an attribute only when it was set explicitly and is not null, so default values never
    /// appear on the node.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if (!isAttDefault && attValue != null)
        element.Attributes[attName] = attValue;
    }

    #endregion // Serialización

    #region Clonación

    /// <summary>
    /// Makes a deep copy by cloning each call and each content item into a new element. ItemAdded
    /// points the cloned calls at the copy. Parent, element name and InternalPath are not copied,
    /// so the copy starts detached.
    /// </summary>
    public ConditionalCallsElement Clone()
    {
      ConditionalCallsElement element = new ConditionalCallsElement();

      foreach (ConditionalCallElement conditionalCall in ConditionalCalls)
      {
        element.ConditionalCalls.Add(conditionalCall.Clone());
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
    /// Works on the caller's list in place: the front segment is parsed into a name and an index,
    /// removed, and the shorter list is passed down. An empty list resolves to this object, an
    /// unknown name throws, and an out-of-range index gives null.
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

      switch (childName)
      {
        case "conditionalCall":
          if (ConditionalCalls != null && chilldIndex >= 0 && chilldIndex < ConditionalCalls.Count)
            return ConditionalCalls[chilldIndex].GetElement(path);
          break;
        // "documentation" takes two levels. With no further segment it returns the documentation
        // element itself. Otherwise the next segment must be "content", and that segment's index
        // picks the item.
        case "documentation":
          if (path.Count == 0)
            return Documentation;
          PXWorkWithInstance.ParseChildPath(path[0], out childName2, out chilldIndex2);
          if (childName2 != "content")
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", (childName + "/" + childName2), GetType()));
          path.RemoveAt(0);
          if (Documentation != null && chilldIndex2 >= 0 && chilldIndex2 < Documentation.Count)
          {
            return Documentation[chilldIndex2].GetElement(path);
          }
          break;
        default:
          throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
      }
      // Reached only when the named child is missing or its index is out of range.
      return null;
    }

    public override string ToString()
    {
      return "Conditional Calls";
    }
  }
}
