/*
 * Holds the name, description and documentation entries of one SecurityTabSubTable node of a
 * pattern instance, and moves them to and from a PatternInstanceElement. LoadFrom rebuilds the
 * state from a node of that type, SaveTo writes it back while skipping attributes still flagged as
 * default, and GetElement follows a path of child names down into the documentation contents. Each
 * string field is paired with a default flag that the property setters clear. A value assigned
 * through Name or Description is therefore saved even when it equals the initial empty string.
 * Instance reads through Parent, which is assigned from outside.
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
  public class SecurityTabSubTableElement : IPXWorkWithInstanceElement
  {
    /// <summary>
    /// Stays "&lt;Unknown&gt;" until LoadFrom copies the node's name; Clone and SaveTo do not set
    /// it.
    /// </summary>
    protected string m_ElementName;
    private string m_Name;
    private bool m_IsNameDefault;
    private string m_Description;
    private bool m_IsDescriptionDefault;
    private DocumentationElement m_Documentation;
    private SecurityTabElement m_Parent;
    private string m_InternalPath;
	
    public SecurityTabSubTableElement()
    {
      Initialize();
    }
  
    /// <summary>
    /// Resets the attribute values to empty strings flagged as default and creates a new
    /// documentation list; Parent and InternalPath are left as they were.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";
      m_Name = "";
      m_IsNameDefault = true;
      m_Description = "";
      m_IsDescriptionDefault = true;
      m_Documentation = new DocumentationElement();
      // Links the documentation list back to this element and gives it the same name that SaveTo
      // and GetElement use for the documentation child.
      m_Documentation.Parent = this;
      m_Documentation.ElementName = "documentation";
    }
			
    /// <summary>
    /// Reads through Parent, so it throws NullReferenceException while Parent is null.
    /// </summary>
    public PXWorkWithInstance Instance
    {
      get { return Parent.Instance; }
    }

    public SecurityTabElement Parent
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
    /// Setting clears the default flag, so SaveTo then writes the value, even an empty string.
    /// </summary>
    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
        m_IsNameDefault = false;
      }
    }

    public string Description
    {
      get
      {
        return m_Description;
      }
      set
      {
        m_Description = value;
        m_IsDescriptionDefault = false;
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
    /// Appends a new empty content entry and returns it for the caller to fill in.
    /// </summary>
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
    /// Needs a node whose Type is SecurityTabSubTable, else throws PatternInstanceException. Values
    /// and their default state are read from the node's attributes. Only children named
    /// documentation are used: each of their children becomes a DocumentationContentElement, and
    /// any other child is ignored.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
		InternalPath = element.InternalPath;
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "SecurityTabSubTable")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "SecurityTabSubTable"));
		}
		// Clearing state before reading keeps a second load from appending documentation contents
		// to those of the first.
		Initialize();
		m_ElementName = element.Name;
		m_Name = element.Attributes.GetPropertyValue<string>("name");
		m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
		m_Description = element.Attributes.GetPropertyValue<string>("description");
		m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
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
    /// Clears the target node and then writes only attributes that are not flagged as default. For
    /// example, a Name loaded from a node where name was default is not written, so the saved node
    /// keeps it default as well.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
		if (element == null)
		{
			throw new System.ArgumentNullException("element");
		}
		if (element.Type != "SecurityTabSubTable")
		{
			throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "SecurityTabSubTable"));
		}
		element.Initialize();
		// Marks the node as being serialized while attributes and children are written; the mark
		// is reset after the last write.
		element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
		SaveAttribute(element, "name", m_Name, m_IsNameDefault);
		SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
		if (m_Documentation != null)
		{
			// The documentation child is created only when there is content, so an empty list
			// leaves no documentation node; the loop below looks that node up by name for each
			// entry.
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
    /// Writes an attribute only when it was explicitly set and is not null; otherwise the node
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
    /// Uses the setters, so both values are flagged non-default in the copy even when they were
    /// default in the source. Parent, InternalPath and the element name are not copied.
    /// </summary>
    public SecurityTabSubTableElement Clone()
    {
      SecurityTabSubTableElement element = new SecurityTabSubTableElement();
      element.Name = Name;
      element.Description = Description;
      foreach (DocumentationContentElement documentationContentElement in Documentation)
        element.Documentation.Add(documentationContentElement.Clone());
      return element;
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
      return (IPXWorkWithInstanceElement)Clone();
    }

    /// <summary>
    /// Consumes segments from the front of the caller's list, so the list is shortened. An empty
    /// path returns this element. Only documentation is known: on its own it returns the
    /// documentation list, and documentation followed by a content segment parsed to index 0 passes
    /// the rest of the path to the first entry. An index out of range returns null, and any other
    /// name throws PatternInstanceException.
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

    public override string ToString()
    {
      return "Security Tab SubTable";
    }
  }
}

#pragma warning restore 1591
