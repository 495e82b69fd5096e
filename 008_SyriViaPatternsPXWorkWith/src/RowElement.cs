/*
 * Models one row of a pattern instance as an ordered, mixed list of attributes, variables,
 * variable references, actions, action references and labels, plus documentation and three scalar
 * settings. Every addition goes through m_Items, whose ItemAdded handler sets the new child's
 * parent and rejects any other type. The typed views such as Attributes and Actions are read-only
 * lists rebuilt from m_Items on each access. LoadFrom and SaveTo convert to and from a Row pattern
 * element, keeping the order of the items, and GetElement resolves a path against the typed views.
 * Each scalar setting keeps an "is default" flag, and SaveTo skips any setting still at its
 * default.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
  public class RowElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
  {
    #region Static

    /// <summary>
    /// Constants related to the 'ColumnsDependant' attribute.
    /// </summary>
    public static class ColumnsDependantValue
    {
      /// <summary>
      /// The values used for ColumnsDependant; Default is the value Initialize assigns and marks as
      /// default.
      /// </summary>
      public const string Default = "<default>";
      public const string True = "True";
      public const string False = "False";
    }
    #endregion

    #region Properties and fields

    /// <summary>
    /// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name.
    /// </summary>
    protected string m_ElementName = null;

    private string m_Description = null;
    /// <summary>
    /// Each scalar has a flag that Initialize and LoadFrom set and any setter clears; SaveTo writes
    /// the scalar only while its flag is false.
    /// </summary>
    private bool m_IsDescriptionDefault = false;

    private string m_Name = null;
    private bool m_IsNameDefault = false;

    private string m_ColumnsDependant = null;
    private bool m_IsColumnsDependantDefault = false;

    private DocumentationElement m_Documentation = null;
    
    /// <summary>
    /// The single store for all child kinds, kept in insertion order; the typed properties below
    /// are filtered views of it.
    /// </summary>
    private BaseCollection<IPXWorkWithInstanceElement> m_Items = null;

    private IPXWorkWithInstanceElement m_Parent = null;
    private string m_InternalPath = null;

    internal string ElementName
    {
      get { return m_ElementName; }
    }

    public string Description
    {
      get { return m_Description; }
      // Marks the description as explicitly set, even when the new value is empty, so SaveTo will
      // write it.
      set 
      { 
        m_Description = value;
        m_IsDescriptionDefault = false;
      }
    }

    public string Name
    {
      get { return m_Name; }
      set 
      { 
        m_Name = value; 
        m_IsNameDefault = false;
      }
    }

    public string ColumnsDependant
    {
      get { return m_ColumnsDependant; }
      set
      {
        m_ColumnsDependant = value;
        m_IsColumnsDependantDefault = false;
      }
    }

    /// <summary>
    /// Builds a new read-only list on every call, holding only the AttributeElement items in their
    /// m_Items order. Adding to this list does not change the row; use Add or AddAttribute.
    /// </summary>
    public IBaseCollection<AttributeElement> Attributes
    {
      get
      {
        IBaseCollection<AttributeElement> result = new BaseCollection<AttributeElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is AttributeElement)
            result.Add((AttributeElement)item);
        }
        return result.AsReadOnly();
      }
    }

    /// <summary>
    /// The same filtered, rebuilt-per-call view as Attributes, here for VariableElement items.
    /// </summary>
    public IBaseCollection<VariableElement> Variables
    {
      get
      {
        IBaseCollection<VariableElement> result = new BaseCollection<VariableElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is VariableElement)
            result.Add((VariableElement)item);
        }
        return result.AsReadOnly();
      }
    }

    /// <summary>
    /// Filtered view of the VariableReferenceElement items, rebuilt on every call.
    /// </summary>
    public IBaseCollection<VariableReferenceElement> VariableReferences
    {
      get 
      {
        IBaseCollection<VariableReferenceElement> result = new BaseCollection<VariableReferenceElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is VariableReferenceElement)
            result.Add((VariableReferenceElement)item);
        }
        return result.AsReadOnly();
      }
    }

    /// <summary>
    /// Filtered view of the ActionElement items, rebuilt on every call.
    /// </summary>
    public IBaseCollection<ActionElement> Actions
    {
      get
      {
        IBaseCollection<ActionElement> result = new BaseCollection<ActionElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is ActionElement)
            result.Add((ActionElement)item);
        }
        return result.AsReadOnly();
      }
    }

    /// <summary>
    /// Filtered view of the ActionReferenceElement items, rebuilt on every call.
    /// </summary>
    public IBaseCollection<ActionReferenceElement> ActionReferences
    {
      get
      {
        IBaseCollection<ActionReferenceElement> result = new BaseCollection<ActionReferenceElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is ActionReferenceElement)
            result.Add((ActionReferenceElement)item);
        }
        return result.AsReadOnly();
      }
    }
    
    /// <summary>
    /// Filtered view of the LabelElement items, rebuilt on every call.
    /// </summary>
    public IBaseCollection<LabelElement> Labels
    {
      get
      {
        IBaseCollection<LabelElement> result = new BaseCollection<LabelElement>();
        foreach (IPXWorkWithInstanceElement item in m_Items)
        {
          if (item is LabelElement)
            result.Add((LabelElement)item);
        }
        return result.AsReadOnly();
      }
    }

    

    public DocumentationElement Documentation
    {
      get { return m_Documentation; }
    }

    /// <summary>
    /// Returns the live collection, so adding through it still fires Items_ItemAdded and still gets
    /// the same parent assignment and type check.
    /// </summary>
    public IBaseCollection<IPXWorkWithInstanceElement> Items
    {
      get { return m_Items; }
    }

    #endregion

    #region Constructor

    public RowElement()
    {
      Initialize();
    }

    /// <summary>
    /// Resets the scalars to their defaults and creates a fresh documentation element and a fresh
    /// item collection. LoadFrom relies on this so that items from an earlier load are dropped.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";

      m_Description = "";
      m_IsDescriptionDefault = true;
      
      m_Name = "<default>";
      m_IsNameDefault = true;

      m_ColumnsDependant = ColumnsDependantValue.Default;
      m_IsColumnsDependantDefault = true;

      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = InstanceChildren.Row.Documentation;

      m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
      // The handler is attached to the new collection each time, so every path that adds an item,
      // including LoadFrom and Clone, sets the item's parent.
      m_Items.ItemAdded += Items_ItemAdded;
    }

    #endregion

    #region IEnumerable<IPXWorkWithInstanceElement> Members

    public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
    {
      return m_Items.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_Items.GetEnumerator();
    }

    #endregion

    #region Add...

    /// <summary>
    /// Accepts any IPXWorkWithInstanceElement, but the ItemAdded handler throws
    /// PatternInstanceException for types outside the six supported kinds.
    /// </summary>
    public void Add(IPXWorkWithInstanceElement item)
    {
      m_Items.Add(item);
    }
  
    /// <summary>
    /// The Add methods create the element, append it through m_Items so its parent is set, and
    /// return it so the caller can fill it in.
    /// </summary>
    public AttributeElement AddAttribute()
    {
      AttributeElement result = new AttributeElement();
      m_Items.Add(result);
      return result;      
    }

    public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
    {
      AttributeElement result = new AttributeElement(name);
      m_Items.Add(result);
      return result;
    }

    /// <summary>
    /// Searches the freshly built Attributes view for an element whose Name equals the given
    /// attribute.
    /// </summary>
    public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
    {
      return Attributes.Find(
        delegate(AttributeElement attributeElement)
        { 
          return attributeElement.Name == name;
        }
        );
    }

    private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
    {
      e.Data.Parent = this;
    }

    public VariableElement AddVariable()
    {
      VariableElement result = new VariableElement();
      m_Items.Add(result);
      return result;
    }

    public VariableElement AddVariable(string name)
    {
      VariableElement result = new VariableElement(name);
      m_Items.Add(result);
      return result;
    }

    /// <summary>
    /// Matches on the variable name with ordinal string equality, through a fresh Variables view.
    /// </summary>
    public VariableElement FindVariable(string name)
    {
      return Variables.Find(
        delegate(VariableElement variableElement)
        {
          return variableElement.Name == name;
        }
        );
    }

    private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
    {
      e.Data.Parent = this;
    }

    public VariableReferenceElement AddVariableReference()
    {
      VariableReferenceElement result = new VariableReferenceElement();
      m_Items.Add(result);
      return result;
    }

    private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
    {
      e.Data.Parent = this;
    }

    public ActionElement AddAction()
    {
      ActionElement result = new ActionElement();
      m_Items.Add(result);
      return result;
    }

    public ActionElement AddAction(string name)
    {
      ActionElement result = new ActionElement(name);
      m_Items.Add(result);
      return result;
    }

    /// <summary>
    /// Looks up by action name in a fresh Actions view.
    /// </summary>
    public ActionElement FindAction(string name)
    {
      return Actions.Find(
        delegate(ActionElement actionElement)
        {
          return actionElement.Name == name;
        }
        );
    }

    private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
    {
      e.Data.Parent = this;
    }

    public ActionReferenceElement AddActionReference()
    {
      ActionReferenceElement result = new ActionReferenceElement();
      m_Items.Add(result);
      return result;
    }

    public ActionReferenceElement AddActionReference(string name)
    {
      ActionReferenceElement result = new ActionReferenceElement(name);
      m_Items.Add(result);
      return result;
    }

    /// <summary>
    /// Looks up by name in a fresh ActionReferences view.
    /// </summary>
    public ActionReferenceElement FindActionReference(string name)
    {
      return ActionReferences.Find(
        delegate(ActionReferenceElement actionReferenceElement)
        {
          return actionReferenceElement.Name == name;
        }
        );
    }

    private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
    {
      e.Data.Parent = this;
    }

    public LabelElement AddLabel()
    {
      LabelElement result = new LabelElement();
      m_Items.Add(result);
      return result;
    }
    
    private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
    {
      e.Data.Parent = this;
    }

    /// <summary>
    /// Appends an empty documentation entry to this row and returns it for the caller to fill.
    /// </summary>
    public DocumentationContentElement AddDocumentationContent()
    {
      DocumentationContentElement result = new DocumentationContentElement();
      m_Documentation.Add(result);
      return result;
    }

    #endregion

    /// <summary>
    /// Sets the parent for each supported kind; each branch casts to the concrete type because
    /// Parent has an internal setter on each element class. Any other type is rejected here by
    /// throwing PatternInstanceException.
    /// </summary>
    private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
    {
      if (e.Data is AttributeElement)
        ((AttributeElement)e.Data).Parent = this;
      else if (e.Data is VariableElement)
        ((VariableElement)e.Data).Parent = this;
      else if (e.Data is VariableReferenceElement)
        ((VariableReferenceElement)e.Data).Parent = this;
      else if (e.Data is ActionElement)
        ((ActionElement)e.Data).Parent = this;
      else if (e.Data is ActionReferenceElement)
        ((ActionReferenceElement)e.Data).Parent = this;
      else if (e.Data is LabelElement)
        ((LabelElement)e.Data).Parent = this;
      else
        throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
    }

    public string InternalPath
    {
      get { return m_InternalPath; }
      internal set { m_InternalPath = value; }
    }

    /// <summary>
    /// Rebuilds the row from a Row pattern element, and throws PatternInstanceException for other
    /// element types.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
      InternalPath = element.InternalPath;

      // INPUT VALIDATION
      if (element == null)
        throw new ArgumentNullException("element");

      if (element.Type != InstanceElements.Row)
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, InstanceElements.Row));

      // Clears the earlier items and documentation before the attributes are read, so the row
      // reflects only this element.
      Initialize();

      m_ElementName = element.Name;
      // The value and its default flag are read as a pair, so a property left at its default in
      // the source is not written back by SaveTo.
      m_Description = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Row.Description);
      m_IsDescriptionDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Row.Description);
      m_Name = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Row.Name);
      m_IsNameDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Row.Name);
      m_ColumnsDependant = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Row.ColumnsDependant);
      m_IsColumnsDependantDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Row.ColumnsDependant);



      // Children elements
      foreach (PatternInstanceElement child in element.Children)
      {
        // Children are appended in source order through Add, which keeps the mixed order and sets
        // parents; unrecognised child names are skipped.
        switch (child.Name)
        {
          case InstanceChildren.Row.Attribute:
            {
              AttributeElement newElement = new AttributeElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.Variable:
            {
              VariableElement newElement = new VariableElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.VariableReference:
            {
              VariableReferenceElement newElement = new VariableReferenceElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.Action:
            {
              ActionElement newElement = new ActionElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.ActionReference:
            {
              ActionReferenceElement newElement = new ActionReferenceElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.Label:
            {
              LabelElement newElement = new LabelElement();
              newElement.LoadFrom(child);
              Add(newElement);
              break;
            }
          case InstanceChildren.Row.Documentation:
            {
              // Each entry under the Documentation child becomes a separate content element in the
              // row's documentation.
              foreach (PatternInstanceElement docChildren in child.Children)
              {
                DocumentationContentElement newElement = new DocumentationContentElement();
                newElement.LoadFrom(docChildren);
                Documentation.Add(newElement);
              }
              break;
            }
        }
      }
    }

    /// <summary>
    /// Writes the row into a Row pattern element: first the non-default scalars, then the
    /// documentation, then one child per item in m_Items order.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      // INPUT VALIDATION
      if (element == null)
        throw new ArgumentNullException("element");

      if (element.Type != InstanceElements.Row)
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, InstanceElements.Row));

      element.Initialize();
      // Set before anything is written and reset only at the very end.
      element.Attributes.SilentSetPropertyValue(PatternInstanceElement.SerializingObjectPropertyName, true);

      SaveAttribute(element, InstanceAttributes.Row.Description, m_Description, m_IsDescriptionDefault);
      SaveAttribute(element, InstanceAttributes.Row.Name, m_Name, m_IsNameDefault);
      SaveAttribute(element, InstanceAttributes.Row.ColumnsDependant, m_ColumnsDependant, m_IsColumnsDependantDefault);


      // CHILDREN
      PatternInstanceElement subElement;

      //Documentation
      if (m_Documentation != null)
      {
        // documentation
        if (m_Documentation.Count > 0)
          element.Children.AddNewElement(InstanceChildren.Row.Documentation);

        // The Documentation child is created above only when Count is greater than zero, which is
        // also the only case in which this loop runs and looks it up by name.
        foreach (DocumentationContentElement content in m_Documentation)
        {
          subElement = element.Children[InstanceChildren.Row.Documentation].Children.AddNewElement(InstanceChildren.Documentation.Content);
          content.SaveTo(subElement);
        }
      }

      // items
      foreach (IPXWorkWithInstanceElement child in m_Items)
      {

        // Each item is written under the child name for its kind. Items_ItemAdded has already
        // rejected any other type, so every item matches one of these branches.
        if (child is AttributeElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.Attribute);
          ((AttributeElement)child).SaveTo(subElement);
        }
        else if (child is VariableElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.Variable);
          ((VariableElement)child).SaveTo(subElement);
        }
        else if (child is VariableReferenceElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.VariableReference);
          ((VariableReferenceElement)child).SaveTo(subElement);
        }
        else if (child is ActionElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.Action);
          ((ActionElement)child).SaveTo(subElement);
        }
        else if (child is ActionReferenceElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.ActionReference);
          ((ActionReferenceElement)child).SaveTo(subElement);
        }
        else if (child is LabelElement)
        {
          subElement = element.Children.AddNewElement(InstanceChildren.Row.Label);
          ((LabelElement)child).SaveTo(subElement);
        }
      }

      // Refreshed after the save so that later path lookups line up with the element just written.
      InternalPath = element.InternalPath;

      element.Attributes.SilentResetProperty(PatternInstanceElement.SerializingObjectPropertyName);
    }

    /// <summary>
    /// Leaves the attribute unset when the value is default or null; for example, an untouched Name
    /// of "&lt;default&gt;" is not written.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if ((!isAttDefault) && (attValue != null))
        element.Attributes[attName] = attValue;
    }

    /// <summary>
    /// Copies the scalars through the setters, so every scalar becomes non-default on the clone and
    /// SaveTo will write all three.
    /// </summary>
    public RowElement Clone()
    {
      RowElement result = new RowElement();

      result.Description = Description;
      result.Name = Name;
      result.ColumnsDependant = this.ColumnsDependant;

      foreach (DocumentationContentElement del in this.Documentation)
      {
        result.Documentation.Add(del.Clone());
      }

      // Each item is cloned through the interface and added with Add, so the clones get this new
      // row as their parent, in the original order.
      foreach (IPXWorkWithInstanceElement columnElement in this)
      {
        result.Add(columnElement.Clone());
      }

      return result;
    }

    #region IPXWorkWithInstanceElement Members

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
      return Clone();
    }

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
    {
      get { return Parent; }
    }

    #endregion

    #region Parent

    /// <summary>
    /// Resolved through Parent on every call, so it needs the row to be attached to a parent.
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

    #endregion

    /// <summary>
    /// Consumes segments from the caller's list. The index counts within one kind, not within
    /// m_Items: with items [Action, Attribute, Attribute], the segment Attribute with index 1
    /// selects the second attribute, which is m_Items[2].
    /// </summary>
    internal object GetElement(List<string> path)
    {
      if (path.Count == 0)
        return this;

      // Get the child element
      string childName;
      int childIndex;
      PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
      path.RemoveAt(0);

      switch (childName)
      {
        case InstanceChildren.Row.Attribute:
          {
            // Each check rebuilds the filtered view; an index out of range returns null, not an
            // exception.
            if ((this.Attributes != null) && (childIndex >= 0) && (childIndex < this.Attributes.Count))
              return this.Attributes[childIndex].GetElement(path);
            else
              return null;
          }
        case InstanceChildren.Row.Variable:
          {
            if ((this.Variables != null) && (childIndex >= 0) && (childIndex < this.Variables.Count))
              return this.Variables[childIndex].GetElement(path);
            else
              return null;
          }
        case InstanceChildren.Row.VariableReference:
          {
            if ((this.VariableReferences != null) && (childIndex >= 0) && (childIndex < this.VariableReferences.Count))
              return this.VariableReferences[childIndex].GetElement(path);
            else
              return null;
          }
        case InstanceChildren.Row.Action:
          {
            if ((this.Actions != null) && (childIndex >= 0) && (childIndex < this.Actions.Count))
              return this.Actions[childIndex].GetElement(path);
            else
              return null;
          }
        case InstanceChildren.Row.ActionReference:
          {
            if ((this.ActionReferences != null) && (childIndex >= 0) && (childIndex < this.ActionReferences.Count))
              return this.ActionReferences[childIndex].GetElement(path);
            else
              return null;
          }
        case InstanceChildren.Row.Label:
          {
            if ((this.Labels != null) && (childIndex >= 0) && (childIndex < this.Labels.Count))
              return this.Labels[childIndex].GetElement(path);
            else
              return null;
          }
        // Reads the next segment itself, which must name Content; its index selects the
        // documentation entry, and the Documentation segment's own index is ignored.
        case InstanceChildren.Row.Documentation:
          {
            if (path.Count == 0)
              return Documentation;
            string contentName;
            int contentIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
            if (contentName != InstanceChildren.Documentation.Content)
              throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, this.GetType()));
            // This element does not have children so we can remove the next child string now
            path.RemoveAt(0);
            if ((Documentation != null) && (contentIndex >= 0) && (contentIndex < Documentation.Count))
              return Documentation[contentIndex].GetElement(path);
            else
              return null;
          }
        default:
          // Unknown child names throw, while LoadFrom skips them silently.
          throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
      }

    }

    #region ToString

    public override string ToString()
    {
      // Returns the element-type name, not the row's Name or Description.
      return InstanceElements.Row;
    }

    #endregion
  }
} 
