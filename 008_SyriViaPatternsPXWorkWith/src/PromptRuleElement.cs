/*
 * Wraps one prompt-rule node of a pattern instance as a typed object: LoadFrom reads the node's
 * attributes and its Parameters, ConditionalCalls and Documentation children, and SaveTo writes
 * them back. Each attribute has a matching "is default" flag, and SaveTo writes only values that
 * are not default. The called Web Panel is kept as a KBObjectReference and is loaded from the
 * model, through Parent.Instance, only when GxObject or GxObjectName is first read. GetElement
 * walks a path of child segments down to Parameters, ConditionalCalls or a documentation entry,
 * and it consumes the path as it goes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;

using Artech.Common.Collections;
using Artech.Common.Helpers;

namespace SyriVia.Patterns.PXWorkWith
{ 
  public class PromptRuleElement : IPXWorkWithInstanceElement
  {
    #region Static

    /// <summary>
    /// Constants related to the 'CallType' attribute.
    /// </summary>
    public static class CallTypeValue
    {
      /// <summary>
      /// The three values accepted by CallType; Initialize sets OnlyRule as the default.
      /// </summary>
      public const string OnlyRule = "Only Rule";
      public const string RuleOnControl = "Rule on Control";
      public const string RuleForcedOnControl = "Rule Forced on Control";
    }

    #endregion

    #region Properties and fields

    /// <summary>
    /// Stays "&lt;Unknown&gt;" from Initialize until LoadFrom copies the source element's name.
    /// </summary>
    protected string m_ElementName = null;

    private WebPanel m_GxObject = null;
    private KBObjectReference m_GxObjectReference = null;
    private string m_GxObjectName = null;
    /// <summary>
    /// The "is default" flags are set to true by Initialize and copied from the source in LoadFrom;
    /// any property setter clears them, and SaveTo skips every value whose flag is still true.
    /// </summary>
    private bool m_IsGxObjectDefault = false;

    private string m_CallType = null;
    private bool m_IsCallTypeDefault = false;

    private ParametersElement m_Parameters = null;
    private PromptConditionalCallsElement m_ConditionalCalls = null;
    
    private DocumentationElement m_Documentation;

    private IPXWorkWithInstanceElement m_Parent = null;
    /// <summary>
    /// Taken from the pattern element on load and again after a save, so it always names the node
    /// this object was last read from or written to.
    /// </summary>
    private string m_InternalPath = null;

    internal string ElementName
    {
      get { return m_ElementName; }
    }

    /// <summary>
    /// GeneXus object that will be called by the prompt rule.
    /// </summary>
    public WebPanel GxObject
    {
      // Loads the Web Panel from the reference only on first read and caches it; this needs Parent
      // to be set, because Instance is resolved through the parent chain.
      get
      {
        if ((m_GxObject == null) && (m_GxObjectReference != null))
          m_GxObject = (WebPanel)m_GxObjectReference.GetKBObject(Instance.Model);
        return m_GxObject;
      }
      // Keeps the object, its reference and its cached name in step, so GxObjectName and SaveTo
      // see the new value at once; assigning null clears all three.
      set
      {
        m_GxObject = value;
        m_GxObjectReference = (m_GxObject != null) ? new KBObjectReference(m_GxObject) : null;
        m_GxObjectName = (m_GxObject != null) ? m_GxObject.Name : null;
        m_IsGxObjectDefault = false;
      }
    }

    /// <summary>
    /// Name of the GeneXus object that will be called by the prompt rule. Useful to display the object's name quickly without loading the GeneXus object.
    /// </summary>
    public string GxObjectName
    {
      // Resolves the name from the reference without loading the object itself, and caches the
      // result for later reads.
      get
      {
        if ((m_GxObjectName == null) && (m_GxObjectReference != null))
         m_GxObjectName = m_GxObjectReference.GetName(Instance.Model);
        return m_GxObjectName;
      }
    }

    /// <summary>
    /// Type of Web Panel call. See constants in <see cref="SyriVia.Patterns.PXWorkWith.PromptRuleElement.CallTypeValue"/>.
    /// </summary>
    public string CallType
    {
      get { return m_CallType; }
      // Any assignment, even OnlyRule, marks the value as explicitly chosen, so SaveTo will write
      // it.
      set
      {
        m_CallType = value;
        m_IsCallTypeDefault = false;
      }
    }

    public ParametersElement Parameters
    {
      get { return m_Parameters; }
      // Sets the child's parent to this element so the child can reach Instance through it.
      set
      {
        m_Parameters = value;
        m_Parameters.Parent = this;
      }
    }

    public PromptConditionalCallsElement ConditionalCalls
    {
      get { return m_ConditionalCalls; }
      set
      {
        m_ConditionalCalls = value;
        m_ConditionalCalls.Parent = this;
      }
    }

    public DocumentationElement Documentation
    {
      get { return m_Documentation; }
    }

    #endregion

    #region Constructor

    public PromptRuleElement()
    {
      Initialize();
    }

    /// <summary>
    /// Resets every field to its default and creates a fresh, empty Documentation whose parent is
    /// this element; LoadFrom relies on this to discard any earlier state.
    /// </summary>
    public void Initialize()
    {
      m_ElementName = "<Unknown>";

      m_GxObject = null;
      m_GxObjectReference = null;
      m_GxObjectName = null;
      m_IsGxObjectDefault = true;

      m_CallType = CallTypeValue.OnlyRule;
      m_IsCallTypeDefault = true;

      m_Parameters = null;
      m_ConditionalCalls = null;

      m_Documentation = new DocumentationElement();
      m_Documentation.Parent = this;
      m_Documentation.ElementName = InstanceChildren.PromptRule.Documentation;
    }

    #endregion

    #region Documentation

    public DocumentationContentElement AddDocumentationContent()
    {
      DocumentationContentElement result = new DocumentationContentElement();
      m_Documentation.Add(result);
      return result;
    }

    #endregion

    public string InternalPath
    {
      get { return m_InternalPath; }
      internal set { m_InternalPath = value; }
    }

    /// <summary>
    /// Rebuilds this object from a PromptRule pattern element, and throws PatternInstanceException
    /// if the element is of another type.
    /// </summary>
    internal void LoadFrom(PatternInstanceElement element)
    {
      InternalPath = element.InternalPath;

      // INPUT VALIDATION
      if (element == null)
        throw new ArgumentNullException("element");

      if (element.Type != InstanceElements.PromptRule)
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, InstanceElements.PromptRule));

      // Runs before the fields are filled, so children from an earlier load do not survive into
      // this one.
      Initialize();

      m_ElementName = element.Name;
      // Only the reference is read here; m_GxObject and m_GxObjectName stay null until GxObject or
      // GxObjectName is first accessed.
      m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>(InstanceAttributes.PromptRule.GxObjectReference);
      m_IsGxObjectDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.PromptRule.GxObject);
      m_CallType = element.Attributes.GetPropertyValue<string>(InstanceAttributes.PromptRule.CallType);
      m_IsCallTypeDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.PromptRule.CallType);

      // Children elements
      foreach (PatternInstanceElement child in element.Children)
      {
        // Child names that match no case are skipped without an error, unlike GetElement, which
        // throws on them.
        switch (child.Name)
        {
          case InstanceChildren.PromptRule.Parameters:
            {
              ParametersElement newParameters = new ParametersElement();
              newParameters.LoadFrom(child);
              Parameters = newParameters;
              break;
            }
          case InstanceChildren.PromptRule.ConditionalCalls:
            {
              PromptConditionalCallsElement newConditionalCallsParameters = new PromptConditionalCallsElement();
              newConditionalCallsParameters.LoadFrom(child);
              ConditionalCalls = newConditionalCallsParameters;
              break;
            }
          case InstanceChildren.PromptRule.Documentation:
            {
              // Each entry under the Documentation child becomes its own content element, appended
              // in source order.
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
    /// Writes this object into a PromptRule pattern element; SaveAttribute leaves out default
    /// values, and children are added only when they exist.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      // INPUT VALIDATION
      if (element == null)
        throw new ArgumentNullException("element");

      if (element.Type != InstanceElements.PromptRule)
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, InstanceElements.PromptRule));

      element.Initialize();
      // The serializing flag is set before any attribute or child is written and is reset at the
      // end, after InternalPath has been refreshed.
      element.Attributes.SilentSetPropertyValue(PatternInstanceElement.SerializingObjectPropertyName, true);

      SaveAttribute(element, InstanceAttributes.PromptRule.GxObjectReference, m_GxObjectReference, m_IsGxObjectDefault);
      SaveAttribute(element, InstanceAttributes.PromptRule.CallType, m_CallType, m_IsCallTypeDefault);

      // Children
      if (m_Parameters != null)
      {
        PatternInstanceElement subElement = element.Children.AddNewElement(InstanceChildren.PromptRule.Parameters);
        m_Parameters.SaveTo(subElement);
      }
      
      if (m_ConditionalCalls != null)
      {
        PatternInstanceElement subElement = element.Children.AddNewElement(InstanceChildren.PromptRule.ConditionalCalls);
        m_ConditionalCalls.SaveTo(subElement);
      }
      
      // documentation
      if (m_Documentation != null)
      {
        // The Documentation child is created only when there is content; when Count is zero the
        // loop below never runs, so the lookup by name below never happens without this child.
        if (m_Documentation.Count > 0)
          element.Children.AddNewElement(InstanceChildren.PromptRule.Documentation);

        PatternInstanceElement subElement;
        foreach (DocumentationContentElement content in m_Documentation)
        {
          subElement = element.Children[InstanceChildren.PromptRule.Documentation].Children.AddNewElement(InstanceChildren.Documentation.Content);
          content.SaveTo(subElement);
        }
      }

      // Refreshed after the save, so later GetElement lookups line up with the element just
      // written.
      InternalPath = element.InternalPath;

      element.Attributes.SilentResetProperty(PatternInstanceElement.SerializingObjectPropertyName);
    }

    /// <summary>
    /// Writes the attribute only when it was set explicitly and is not null; otherwise the element
    /// keeps its own default for that name.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if ((!isAttDefault) && (attValue != null))
        element.Attributes[attName] = attValue;
    }

    /// <summary>
    /// Deep-copies Parameters, ConditionalCalls and the documentation entries. Copying goes through
    /// the setters, so GxObject and CallType end up marked non-default on the clone, and reading
    /// GxObject here loads the object from the model.
    /// </summary>
    public PromptRuleElement Clone()
    {
      PromptRuleElement result = new PromptRuleElement();

      result.GxObject = this.GxObject;
      result.CallType = this.CallType;
      if (this.Parameters != null)
        result.Parameters = this.Parameters.Clone();
      if (this.ConditionalCalls != null)
        result.ConditionalCalls = this.ConditionalCalls.Clone();
      foreach (DocumentationContentElement del in this.Documentation)
      {
        result.Documentation.Add(del.Clone());
      }

      return result;
    }

    #region IPXWorkWithInstanceElement Members

    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
    {
      return Clone();
    }

    /// <summary>
    /// Gives the interface access to the same Parent, so generic tree walkers can climb from this
    /// element.
    /// </summary>
    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
    {
      get { return Parent; }
    }

    #endregion

    #region Parent

    /// <summary>
    /// Resolved through the parent each time, so it works only once Parent has been assigned.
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
    /// Removes the first segment from the caller's list before it recurses, so the list is modified
    /// in place. For example, a path of Documentation then Content with index 0 returns the first
    /// documentation entry's element, and a path of Documentation alone returns the Documentation
    /// collection itself.
    /// </summary>
    internal object GetElement(List<string> path)
    {
      if (path.Count == 0)
        return this;

      // Get the child element
      string childName;
      int childIndex;
      // Splits the first segment into a child name and an index; the index is not used for
      // Parameters or ConditionalCalls, which occur at most once.
      PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
      path.RemoveAt(0);

      switch (childName)
      {
        case InstanceChildren.PromptRule.Parameters:
          {
            if (this.Parameters != null)
              return this.Parameters.GetElement(path);
            else 
              return null;
          }
        case InstanceChildren.PromptRule.ConditionalCalls:
          {
            if (this.ConditionalCalls != null)
              return this.ConditionalCalls.GetElement(path);
            else
              return null;
          }
        case InstanceChildren.PromptRule.Documentation:
          {
            // This branch reads a second segment itself: it must name Content, and its index picks
            // the documentation entry.
            if (path.Count == 0)
              return Documentation;
            string contentName;
            int contentIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
            if (contentName != InstanceChildren.Documentation.Content)
              throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, this.GetType()));
            // This element does not have children so we can remove the next child string now
            path.RemoveAt(0);
            // An index out of range returns null instead of throwing, whereas a wrong child name
            // throws.
            if ((Documentation != null) && (contentIndex >= 0) && (contentIndex < Documentation.Count))
              return Documentation[contentIndex].GetElement(path);
            else
              return null;
          }
        default:
          // Any name other than the three known children is treated as an invalid path.
          throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
      }

    }

    #region ToString

    /// <summary>
    /// Uses GxObjectName, so it can resolve the name through Instance when the name is not cached
    /// yet.
    /// </summary>
    public override string ToString()
    {
      return string.Format(CultureInfo.CurrentCulture, "Prompt ({0})", this.GxObjectName);
    }

    #endregion
  }
} 
