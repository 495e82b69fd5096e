/*
 * Models a fixed-data section of a layout: optional top and bottom fixed-data attribute groups, an
 * ordered list of fixed-data sections and documentation, which are copied to and from a
 * PatternInstanceElement of type "SelectionFixedData". Its parent is typed as a LayoutElement, and
 * Instance is resolved through that parent. The top and bottom groups are attached through setters
 * that set their Parent. Sections are attached by the ItemAdded handler on every add. LoadFrom
 * resets through Initialize and rebuilds by child-node name, SaveTo writes the same names, and
 * GetElement resolves paths segment by segment.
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
  public class SelectionFixedDataElement : IPXWorkWithInstanceElement
  {
    #region Miembros protegidos

    protected string m_ElementName;

    /// <summary>
    /// Optional and null after Initialize. SaveTo writes a "topFixedData" child only when this is
    /// set.
    /// </summary>
    private FixedDataAttributesElement m_TopFixedData;
    private FixedDataAttributesElement m_BottomFixedData;
    /// <summary>
    /// Sections in insertion or load order. GetElement indexes into it with the index from a
    /// "fixedDataSection" segment.
    /// </summary>
    private BaseCollection<FixedDataSectionElement> m_FixedDataSections;
    private DocumentationElement m_Documentation;

    /// <summary>
    /// Typed as LayoutElement rather than the interface, so only a layout can own this element.
    /// </summary>
    private LayoutElement m_Parent;

    private string m_InternalPath;

    #endregion // Miembros protegidos

    #region Constructores

    /// <summary>
    /// Inicializa una nueva instancia de la clase <see cref="SelectionFixedDataElement"/>.
    /// </summary>
    public SelectionFixedDataElement()
    {
      Initialize();
    }

    #endregion // Constructores

    #region Inicialización

    /// <summary>
    /// Sets both fixed-data groups to null, creates a new section collection with the handler
    /// subscribed, and creates a fresh documentation element. Because LoadFrom calls this, a reload
    /// discards old content.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";

      m_TopFixedData = null;
      m_BottomFixedData = null;
      m_FixedDataSections = new BaseCollection<FixedDataSectionElement>();
      m_FixedDataSections.ItemAdded += new EventHandler<CollectionItemEventArgs<FixedDataSectionElement>>(FixedDataSections_ItemAdded);

      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }

    #endregion // Inicialización

    #region Propiedades

    public PXWorkWithInstance Instance
    {
      // The cast to IPXWorkWithInstanceElement reaches the parent's Instance through the
      // interface. Each level delegates upward, so the whole chain needs parents set.
      get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
    }

    public LayoutElement Parent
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

    public FixedDataAttributesElement TopFixedData
    {
      get { return m_TopFixedData; }
      // Setting the value also sets its Parent, so the assigned value must be non-null.
      set
      {
        m_TopFixedData = value;
        m_TopFixedData.Parent = this;
      }
    }

    public FixedDataAttributesElement BottomFixedData
    {
      get { return m_BottomFixedData; }
      set
      {
        m_BottomFixedData = value;
        m_BottomFixedData.Parent = this;
      }
    }

    public IBaseCollection<FixedDataSectionElement> FixedDataSections
    {
      get { return m_FixedDataSections; }
    }

    public DocumentationElement Documentation
    {
      get { return m_Documentation; }
    }

    #endregion // Propiedades

    #region Métodos

    /// <summary>
    /// The ItemAdded handler sets Parent during Add, so the returned section is already attached.
    /// </summary>
    public FixedDataSectionElement AddFixedDataSection()
    {
      FixedDataSectionElement fixedDataSection = new FixedDataSectionElement();
      m_FixedDataSections.Add(fixedDataSection);
      return fixedDataSection;
    }

    /// <summary>
    /// Runs for every Add, including those in LoadFrom and Clone.
    /// </summary>
    private void FixedDataSections_ItemAdded(object sender, CollectionItemEventArgs<FixedDataSectionElement> e)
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
    /// Rebuilds the object from a node of type "SelectionFixedData". A repeated "topFixedData" or
    /// "bottomFixedData" node replaces the earlier one, while every "fixedDataSection" node is
    /// appended. Each child under "documentation" becomes a content item, and unknown child names
    /// are skipped.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
      InternalPath = element.InternalPath;
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "SelectionFixedData")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "SelectionFixedData"));
      Initialize();
      m_ElementName = element.Name;

      foreach (PatternInstanceElement childElement in element.Children)
      {
        switch (childElement.Name)
        {
          case "topFixedData":
            FixedDataAttributesElement topFixedData = new FixedDataAttributesElement();
            topFixedData.LoadFrom(childElement);
            TopFixedData = topFixedData;
            break;
          case "bottomFixedData":
            FixedDataAttributesElement bottomFixedData = new FixedDataAttributesElement();
            bottomFixedData.LoadFrom(childElement);
            BottomFixedData = bottomFixedData;
            break;
          case "fixedDataSection":
            FixedDataSectionElement fixedDataSection = new FixedDataSectionElement();
            fixedDataSection.LoadFrom(childElement);
            FixedDataSections.Add(fixedDataSection);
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
    /// Clears the node, then writes top, bottom, the sections in list order, and documentation.
    /// Nodes are matched by name on load, so the order here matters only for section indexes. The
    /// "documentation" node is created only when content exists, and each item is then added as a
    /// "content" child under it.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "SelectionFixedData")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "SelectionFixedData"));

      element.Initialize();

      PatternInstanceElement topFixedDataElement;
      if (m_TopFixedData != null)
      {
        topFixedDataElement = element.Children.AddNewElement("topFixedData");
        m_TopFixedData.SaveTo(topFixedDataElement);
      }
      PatternInstanceElement bottomFixedDataElement;
      if (m_BottomFixedData != null)
      {
        bottomFixedDataElement = element.Children.AddNewElement("bottomFixedData");
        m_BottomFixedData.SaveTo(bottomFixedDataElement);
      }
      PatternInstanceElement fixedDataSectionElement;
      if (m_FixedDataSections != null)
      {
        foreach (FixedDataSectionElement fixedDataSectionChildElement in m_FixedDataSections)
        {
          fixedDataSectionElement = element.Children.AddNewElement("fixedDataSection");
          fixedDataSectionChildElement.SaveTo(fixedDataSectionElement);
        }
      }
      PatternInstanceElement documentationChildElement2;
      if (m_Documentation != null)
      {
        if (m_Documentation.Count > 0)
        {
          element.Children.AddNewElement("documentation");
        }
        foreach (DocumentationContentElement documentationContent in Documentation)
        {
          documentationChildElement2 = element.Children["documentation"].Children.AddNewElement("content");
          documentationContent.SaveTo(documentationChildElement2);
        }
      }
      // Stored after writing so that it names the node just saved.
      InternalPath = element.InternalPath;
      element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

    /// <summary>
    /// Writes an attribute only when it was set explicitly and is not null.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if (!isAttDefault && attValue != null)
        element.Attributes[attName] = attValue;
    }

    #endregion // Serialización

    #region Clonación

    /// <summary>
    /// Makes a deep copy by cloning the top and bottom groups when present, then every section and
    /// content item. The setters and ItemAdded attach the clones to the copy. Parent, element name
    /// and InternalPath are not copied.
    /// </summary>
    public SelectionFixedDataElement Clone()
    {
      SelectionFixedDataElement element = new SelectionFixedDataElement();

      if (TopFixedData != null)
        element.TopFixedData = TopFixedData.Clone();
      if (BottomFixedData != null)
        element.BottomFixedData = BottomFixedData.Clone();
      foreach (FixedDataSectionElement fixedDataSection in FixedDataSections)
      {
        element.FixedDataSections.Add(fixedDataSection.Clone());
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
    /// Consumes the caller's list in place. For "topFixedData" and "bottomFixedData" the segment
    /// index is ignored and the rest of the path goes to that group. Sections use the parsed index,
    /// and an out-of-range index returns null. Documentation needs a following "content" segment
    /// whose index picks the item.
    /// </summary>
    internal object GetElement(List<string> path)
    {
      if (path.Count == 0)
        return this;

      string childName;
      int chilldIndex;
      PXWorkWithInstance.ParseChildPath(path[0], out childName, out chilldIndex);
      path.RemoveAt(0);

      switch (childName)
      {
        case "topFixedData":
          if (TopFixedData != null)
            return TopFixedData.GetElement(path);
          break;
        case "bottomFixedData":
          if (BottomFixedData != null)
            return BottomFixedData.GetElement(path);
          break;
        case "fixedDataSection":
          if (FixedDataSections != null && chilldIndex >= 0 && chilldIndex < FixedDataSections.Count)
            return FixedDataSections[chilldIndex].GetElement(path);
          break;
        case "documentation":
          if (path.Count == 0)
            return Documentation;
          string childName2;
          int chilldIndex2;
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
          // An unrecognised child name throws instead of returning null.
          throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
      }
      // Reached when a fixed-data group is null or an index is out of range.
      return null;
    }

    public override string ToString()
    {
      return "Fixed Data";
    }
  }
}
