/*
 * Stores one conditional theme class entry, made of a condition and a theme class suffix plus
 * documentation, and converts it to and from a PatternInstanceElement of type
 * TabConditionalThemeClass. It lives in a TabConditionalThemeClassesElement, which sets Parent
 * when the entry is added to its collection and looks entries up by Condition. Each attribute
 * travels with a default flag, and SaveTo writes only values that are non-default and not null.
 * GetElement walks a child path into the documentation contents.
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
  public class TabConditionalThemeClassElement : IPXWorkWithInstanceElement
  {
    /// <summary>
    /// Remains "&lt;Unknown&gt;" unless LoadFrom copies the node name into it.
    /// </summary>
    protected string m_ElementName;
    private string m_Condition;
    private bool m_IsConditionDefault;
    private string m_ThemeClassSuffix;
    private bool m_IsThemeClassSuffixDefault;
    private DocumentationElement m_Documentation;
    private TabConditionalThemeClassesElement m_Parent;
    private string m_InternalPath;
	
    public TabConditionalThemeClassElement()
    {
      Initialize();
    }

    /// <summary>
    /// Assigns through the property, so the condition is flagged non-default and is saved even when
    /// it is an empty string.
    /// </summary>
    public TabConditionalThemeClassElement(string condition)
    {
      Initialize();
      Condition = condition;
    }
  
    /// <summary>
    /// Gives both attributes empty, default-flagged values and a new documentation list; Parent and
    /// InternalPath are not touched.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";
      m_Condition = "";
      m_IsConditionDefault = true;
      m_ThemeClassSuffix = "";
      m_IsThemeClassSuffixDefault = true;
      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }
			
    /// <summary>
    /// Goes through the owning collection element, so it throws NullReferenceException until the
    /// entry has been added to one and Parent is set.
    /// </summary>
    public PXWorkWithInstance Instance
    {
      get { return Parent.Instance; }
    }

    public TabConditionalThemeClassesElement Parent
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

    /// <summary>
    /// The setter clears the default flag, which makes SaveTo write the condition from then on.
    /// </summary>
    public string Condition
    {
      get
      {
        return m_Condition;
      }
      set
      {
        m_Condition = value;
        m_IsConditionDefault = false;
      }
    }

    /// <summary>
    /// The setter clears the default flag, which makes SaveTo write the suffix from then on.
    /// </summary>
    public string ThemeClassSuffix
    {
      get
      {
        return m_ThemeClassSuffix;
      }
      set
      {
        m_ThemeClassSuffix = value;
        m_IsThemeClassSuffixDefault = false;
      }
    }

    public DocumentationElement Documentation
    {
      get
      {
        return m_Documentation;
      }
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
    /// Accepts only nodes whose Type is TabConditionalThemeClass, otherwise it throws
    /// PatternInstanceException. It copies condition and themeClassSuffix together with their
    /// default state. Children of a documentation node become content entries, and other children
    /// are skipped.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
		InternalPath = element.InternalPath;
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "TabConditionalThemeClass")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TabConditionalThemeClass"));
		}
		// Discards any earlier documentation contents, so loading twice does not duplicate them.
		Initialize();
		m_ElementName = element.Name;
		m_Condition = element.Attributes.GetPropertyValue<string>("condition");
		m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
		m_ThemeClassSuffix = element.Attributes.GetPropertyValue<string>("themeClassSuffix");
		m_IsThemeClassSuffixDefault = element.Attributes.IsPropertyDefault("themeClassSuffix");
		foreach (PatternInstanceElement item in element.Children)
		{
			switch (item.Name)
			{
				case "documentation":
					foreach (PatternInstanceElement item2 in item.Children)
					{
						DocumentationContentElement element2 = new DocumentationContentElement();
						element2.LoadFrom(item2);
						Documentation.Add(element2);
					}
					break;
			}
		}
    }

    /// <summary>
    /// Empties the target node first, then writes condition and themeClassSuffix only where they
    /// are not default, followed by any documentation contents.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "TabConditionalThemeClass")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TabConditionalThemeClass"));
		}
		element.Initialize();
		element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
		SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
		SaveAttribute(element, "themeClassSuffix", m_ThemeClassSuffix, m_IsThemeClassSuffixDefault);
		if (m_Documentation != null)
		{
			// No documentation node is written for an empty list. When there are entries, each
			// content node is added under the single documentation node fetched by name.
			if (m_Documentation.Count > 0)
			{
				element.Children.AddNewElement("documentation");
			}
			foreach (DocumentationContentElement item in Documentation)
			{
				PatternInstanceElement element2 = element.Children["documentation"].Children.AddNewElement("content");
				item.SaveTo(element2);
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
    /// Because the setters are used, the copy has both attributes flagged non-default. It has no
    /// Parent until it is added to a collection.
    /// </summary>
    public TabConditionalThemeClassElement Clone()
    {
      TabConditionalThemeClassElement element = new TabConditionalThemeClassElement();
      element.Condition = Condition;
      element.ThemeClassSuffix = ThemeClassSuffix;
      foreach (DocumentationContentElement documentationContentElement in Documentation)
        element.Documentation.Add(documentationContentElement.Clone());
      return element;
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
      return (IPXWorkWithInstanceElement)Clone();
    }

    /// <summary>
    /// Removes the segments it consumes from the caller's list. Each segment is split by
    /// PXWorkWithInstance.ParseChildPath into a name and an index. With no segments it returns this
    /// entry. A documentation segment alone yields the list, and documentation then content with
    /// index n passes the remaining path to entry n. An index out of range gives null, and an
    /// unknown name or a second segment other than content throws PatternInstanceException.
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

    /// <summary>
    /// Shows the suffix, so an entry with an empty suffix displays as "ThemeClass ()".
    /// </summary>
    public override string ToString()
    {
      return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ThemeClass ({0})", ThemeClassSuffix);
    }
  }
}

#pragma warning restore 1591
