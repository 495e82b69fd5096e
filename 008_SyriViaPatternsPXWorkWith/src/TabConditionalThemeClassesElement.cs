/*
 * Holds a section's list of conditional theme class entries, together with a previousCode text
 * attribute and documentation, and maps it to a PatternInstanceElement of type
 * TabConditionalThemeClasses. Entries added to the collection, through the Add methods, LoadFrom,
 * Clone or the collection directly, get Parent set to this object by the ItemAdded handler
 * registered in Initialize. That link is how each entry's Instance reaches the section. LoadFrom
 * builds one entry per tabConditionalThemeClass child and SaveTo writes them back in collection
 * order before the documentation node. GetElement routes a path to an entry by index or into the
 * documentation contents.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using System.Collections.Generic;

#pragma warning disable 1591

namespace SyriVia.Patterns.PXWorkWith
{
  public class TabConditionalThemeClassesElement : IPXWorkWithInstanceElement
  {
    protected string m_ElementName;
    private string m_PreviousCode;
    private bool m_IsPreviousCodeDefault;
    /// <summary>
    /// Replaced by Initialize, so a collection obtained through TabConditionalThemeClass before a
    /// LoadFrom is no longer the one this element uses.
    /// </summary>
    private BaseCollection<TabConditionalThemeClassElement> m_TabConditionalThemeClass;
    private DocumentationElement m_Documentation;
    private SectionElement m_Parent;
    private string m_InternalPath;
	
    public TabConditionalThemeClassesElement()
    {
      Initialize();
    }
  
    public void Initialize()
    {
      m_ElementName = "<Unknown>";
      m_PreviousCode = "";
      m_IsPreviousCodeDefault = true;
      m_TabConditionalThemeClass = new BaseCollection<TabConditionalThemeClassElement>();
      // The handler is attached to each new collection, so entries added after a reload still get
      // their Parent set.
      m_TabConditionalThemeClass.ItemAdded += new EventHandler<CollectionItemEventArgs<TabConditionalThemeClassElement>>(TabConditionalThemeClass_ItemAdded);
      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }
			
    public PXWorkWithInstance Instance
    {
      get { return Parent.Instance; }
    }

    public SectionElement Parent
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

    public string PreviousCode
    {
      get
      {
        return m_PreviousCode;
      }
      set
      {
        m_PreviousCode = value;
        m_IsPreviousCodeDefault = false;
      }
    }

    public IBaseCollection<TabConditionalThemeClassElement> TabConditionalThemeClass
    {
      get
      {
        return m_TabConditionalThemeClass;
      }
    }

    public DocumentationElement Documentation
    {
      get
      {
        return m_Documentation;
      }
    }

    /// <summary>
    /// Adding through the collection fires ItemAdded, so the returned entry already has this
    /// element as Parent.
    /// </summary>
    public TabConditionalThemeClassElement AddTabConditionalThemeClass()
    {
      TabConditionalThemeClassElement element = new TabConditionalThemeClassElement();
      m_TabConditionalThemeClass.Add(element);
      return element;
    }

    /// <summary>
    /// The condition is set before the entry joins the collection, so it is flagged non-default
    /// when the caller receives it.
    /// </summary>
    public TabConditionalThemeClassElement AddTabConditionalThemeClass(string condition)
    {
      TabConditionalThemeClassElement element = new TabConditionalThemeClassElement(condition);
      m_TabConditionalThemeClass.Add(element);
      return element;
    }

    /// <summary>
    /// Compares Condition with the string == operator, which is ordinal and case-sensitive.
    /// </summary>
    public TabConditionalThemeClassElement FindTabConditionalThemeClass(string condition)
    {
      return TabConditionalThemeClass.Find(tabConditionalThemeClassElement => tabConditionalThemeClassElement.Condition == condition);
    }


    /// <summary>
    /// The single place that links entries to this element; without it an entry's Instance would
    /// throw on the null Parent.
    /// </summary>
    private void TabConditionalThemeClass_ItemAdded(object sender, CollectionItemEventArgs<TabConditionalThemeClassElement> e)
    {
		e.Data.Parent = this;
    }

    public DocumentationContentElement AddDocumentationContent()
    {
      DocumentationContentElement element = new DocumentationContentElement();
      m_Documentation.Add(element);
      return element;
    }

	public string InternalPath
	{
		get { return m_InternalPath; }
		internal set { m_InternalPath = value; }
	}

    /// <summary>
    /// Needs a node whose Type is TabConditionalThemeClasses, else throws PatternInstanceException.
    /// It reads previousCode with its default state, then walks the children in order, so the
    /// collection keeps the node's entry order.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
		InternalPath = element.InternalPath;
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "TabConditionalThemeClasses")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TabConditionalThemeClasses"));
		}
		// Initialize replaces both lists, so earlier entries and contents are dropped, not merged.
		Initialize();
		m_ElementName = element.Name;
		m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
		m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
		foreach (PatternInstanceElement item in element.Children)
		{
			switch (item.Name)
			{
				// Each entry is loaded before it is added. A child node of the wrong type throws
				// from the entry's LoadFrom, leaving this element with only the entries read
				// before it.
				case "tabConditionalThemeClass":
					TabConditionalThemeClassElement element2 = new TabConditionalThemeClassElement();
					element2.LoadFrom(item);
					TabConditionalThemeClass.Add(element2);
					break;
				case "documentation":
					foreach (PatternInstanceElement item2 in item.Children)
					{
						DocumentationContentElement element3 = new DocumentationContentElement();
						element3.LoadFrom(item2);
						Documentation.Add(element3);
					}
					break;
			}
		}
    }

    /// <summary>
    /// Clears the node and writes previousCode if it is non-default, then one
    /// tabConditionalThemeClass child per entry in collection order, then the documentation node.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "TabConditionalThemeClasses")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TabConditionalThemeClasses"));
		}
		element.Initialize();
		element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
		SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
		if (m_TabConditionalThemeClass != null)
		{
			foreach (TabConditionalThemeClassElement item in TabConditionalThemeClass)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("tabConditionalThemeClass");
				item.SaveTo(element2);
			}
		}
		if (m_Documentation != null)
		{
			// The documentation node exists only when there is at least one content entry; each
			// entry is added beneath it by name lookup.
			if (m_Documentation.Count > 0)
			{
				element.Children.AddNewElement("documentation");
			}
			foreach (DocumentationContentElement item2 in Documentation)
			{
				PatternInstanceElement element3 = element.Children["documentation"].Children.AddNewElement("content");
				item2.SaveTo(element3);
			}
		}
		InternalPath = element.InternalPath;
		element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

    /// <summary>
    /// Writes the attribute only when it was explicitly set and is not null; otherwise the node
    /// keeps its default.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if (!isAttDefault && attValue != null)
      {
        element.Attributes[attName] = attValue;
      }
    }

    /// <summary>
    /// Clones each entry and adds it through the collection, so every copied entry gets the new
    /// element as Parent. PreviousCode ends up flagged non-default in the copy.
    /// </summary>
    public TabConditionalThemeClassesElement Clone()
    {
      TabConditionalThemeClassesElement element = new TabConditionalThemeClassesElement();
      element.PreviousCode = PreviousCode;
      foreach (TabConditionalThemeClassElement tabConditionalThemeClassElement in TabConditionalThemeClass)
        element.TabConditionalThemeClass.Add(tabConditionalThemeClassElement.Clone());
      foreach (DocumentationContentElement documentationContentElement in Documentation)
        element.Documentation.Add(documentationContentElement.Clone());
      return element;
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
      return (IPXWorkWithInstanceElement)Clone();
    }

    /// <summary>
    /// Consumes path segments from the caller's list. For tabConditionalThemeClass the index comes
    /// from the same segment: a segment parsed to index 2 passes the rest of the path to the third
    /// entry. A documentation segment alone returns the list; otherwise the next segment must be
    /// content. With no segments it returns this element.
    /// </summary>
    internal object GetElement(List<string> path)
    {
		if (path.Count == 0)
		{
			return this;
		}
		string childName;
		int childIndex;
		PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
		path.RemoveAt(0);
		switch (childName)
		{
			case "tabConditionalThemeClass":
				// An index out of range returns null, while an unknown child name falls through to
				// the exception below.
				if (TabConditionalThemeClass != null && childIndex >= 0 && childIndex < TabConditionalThemeClass.Count)
				{
					return TabConditionalThemeClass[childIndex].GetElement(path);
				}
				return null;
			case "documentation":
				if (path.Count == 0)
				{
					return Documentation;
				}
				string grandIndexName;
				int grandIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out grandIndexName, out grandIndex);
				if (grandIndexName != "content")
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + grandIndexName, GetType()));
				}
				path.RemoveAt(0);
				if (Documentation != null && grandIndex >= 0 && grandIndex < Documentation.Count)
				{
					return Documentation[grandIndex].GetElement(path);
				}
				else
				{
					return null;
				}
		}
		throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
    }

    public override string ToString()
    {
      return "Conditional Classes";
    }
  }
}

#pragma warning restore 1591
