/*
 * Adds link elements to attribute nodes of a generated XML document when those attributes ask for
 * automatic links. AutoLink.GenerateXmlLinks is the entry point: if the model's template settings
 * allow auto links, it builds one AutoLinkGenerator and feeds it every attribute element. The
 * generator collects the current instance and every other instance of the model, finds the first
 * level whose description attribute has the same name, and writes a link to that level's view with
 * one parameter element per view parameter. Attributes that already carry a link are left
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
  public class AutoLinkGenerator
  {
    /// <summary>
    /// Current instance first, then the others; because FindLevelToLink returns the first match,
    /// levels of the current instance win over same-named ones elsewhere.
    /// </summary>
    BaseCollection<PXWorkWithInstance> m_Instances;

    #region constructor
    public AutoLinkGenerator(PXWorkWithInstance instance)
    {
      m_Instances = new BaseCollection<PXWorkWithInstance>();
      m_Instances.Add(instance);

      // Runs after the current instance is added; the Id check keeps it from being listed a second
      // time.
      LoadOtherInstances(m_Instances, instance);
    }

    static void LoadOtherInstances(IList<PXWorkWithInstance> collection, PXWorkWithInstance current)
    {
      List<PXWorkWithInstance> instances = Cache.AllInstances(current.Model);

      foreach (PXWorkWithInstance ww in instances)
      {
        if (ww.Id != current.Id)
        {
          collection.Add(ww);
        }
      }
    }
    #endregion
    #region public methods
    /// <summary>
    /// Acts only when the autolink attribute equals "true" in any letter case and no link child
    /// exists yet. The node is expected to have a name attribute, since its Value is read directly.
    /// </summary>
    public void GenerateXmlLink(XmlNode attriNode)
    {
      //we need to know if the attri has any link and if the autoLinks is actived
      if ((Global.AttributeValue(attriNode, "autolink")).ToLower() == "true"
        && attriNode.SelectSingleNode("link") == null)
      {
        string attriName = attriNode.Attributes["name"].Value;
        //find level to link
        LevelElement levelToLink = FindLevelToLink(attriName);
        if (levelToLink != null)
        {
          AddXmlLink(attriNode, levelToLink);
        }
      }
    }
    #endregion
    #region private

    LevelElement FindLevelToLink(AttributeElement att)
    {
      return FindLevelToLink(att.NameName);
    }

    /// <summary>
    /// Scans instances in list order and their levels in order, skipping levels with no view or no
    /// description attribute. The name test is an exact, case-sensitive string comparison; null
    /// means no level matched and no link is written.
    /// </summary>
    LevelElement FindLevelToLink(string att)
    {
      foreach (PXWorkWithInstance instance in this.m_Instances)
      {
        foreach (LevelElement level in instance.Levels)
        {
          if (level.View != null &&
            level.DescriptionAttribute != null &&
            level.DescriptionAttribute.Name == att)
            return level;
        }
      }
      return null;
    }

    private void AddXmlLink(XmlNode attriNode, LevelElement levelToLink)
    {
      /*
       *  <![CDATA[ 
    <attribute name="RubKeyCode" domain="" mandatory="no" autolink="true" showsearchbubble="false">
      <link  webpanel="PXPanel4"  checkSecurity="true" target="Self" isAutoLink="true">
        <parameters  type="">
          <parameter  name="&amp;PRK_KeyCode" null="True" instanced="True">
          </parameter>
        </parameters>
      </link>
    </attribute>        
         *]]>
       * 
       */
      //Create the link node
      XmlNode linkNode = attriNode.OwnerDocument.CreateNode(XmlNodeType.Element, "link", attriNode.NamespaceURI);
      // Each attribute is first appended empty and then given its value through the indexer below.
      linkNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("webpanel"));
      linkNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("checkSecurity"));
      linkNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("target"));
      linkNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("isAutoLink"));
      // The target panel name comes from the level name through Global.ViewName, not from the view
      // object.
      linkNode.Attributes["webpanel"].Value = Global.ViewName(levelToLink.Name);
      linkNode.Attributes["checkSecurity"].Value = "true";
      linkNode.Attributes["target"].Value = "Self";
      linkNode.Attributes["isAutoLink"].Value = "true";
      //append to this attri
      attriNode.AppendChild(linkNode);
      //create and append the params nodes
      AddXmlLinkParams(linkNode, levelToLink);
    }

    /// <summary>
    /// Writes one parameter element per view parameter, in order; if the view has no parameters, an
    /// empty parameters element is still added.
    /// </summary>
    private void AddXmlLinkParams(XmlNode linkNode, LevelElement levelToLink)
    {
      /*
          <parameters  type="">
            <parameter  name="&amp;PRK_KeyCode" null="True" instanced="True">
            </parameter>
          </parameters>
       */
      XmlNode paramsNode = linkNode.OwnerDocument.CreateNode(XmlNodeType.Element, "parameters", linkNode.NamespaceURI);
      linkNode.AppendChild(paramsNode);

      XmlNode paramNode;
      foreach (ParameterElement parameter in levelToLink.View.Parameters.Parameters)
      {
        paramNode = linkNode.OwnerDocument.CreateNode(XmlNodeType.Element, "parameter", linkNode.NamespaceURI);
        paramNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("name"));
        paramNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("null"));
        paramNode.Attributes.Append(linkNode.OwnerDocument.CreateAttribute("instanced"));
        paramNode.Attributes["name"].Value = parameter.Name;
        // Null and Instanced are stored through ToString(), so the text is whatever their type
        // formats.
        paramNode.Attributes["null"].Value = parameter.Null.ToString();
        paramNode.Attributes["instanced"].Value = parameter.Instanced.ToString();

        paramsNode.AppendChild(paramNode);
      }

    }
    #endregion
  }

  public class AutoLink
  {
    #region public methods
    public static void GenerateXmlLinks(PXWorkWithInstance instance, XmlNode document)
    {
      PXWorkWithSettings configuration = PXWorkWithSettings.Get(instance.Model);
      // With the template setting off, the document is left untouched.
      if (configuration.Template.AutoLinkAttributes)
      {
        // Built once per call, so the instance list is loaded once and shared by every attribute
        // in the loop.
        AutoLinkGenerator generator = new AutoLinkGenerator(instance);
        XmlFix.TypeReference(document);
        foreach (XmlNode attributeNode in document.SelectNodes("*//attribute"))
        {
          generator.GenerateXmlLink(attributeNode);
        }
      }
    }
    #endregion
  }
}
