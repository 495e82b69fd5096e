/*
 * Represents a label of a parameter-request pattern instance. It holds display text, data
 * bindings, alignment, theme classes, an extend count, an optional link and a documentation list.
 * Every attribute has a paired flag recording whether it still holds its default. LoadFrom reads
 * the attributes and children from a PatternInstanceElement of type "Label". SaveTo writes back
 * only the attributes that were explicitly set and are non-null, plus the link and documentation
 * children. Clone deep-copies the label. GetElement resolves a segment path to the label, its link
 * or a documentation content.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class LabelElement : IPXParameterRequestInstanceElement
	{
        /// <summary>
        /// Allowed text values for HorizontalAlignment; Default is "&lt;default&gt;", the value
        /// Initialize assigns.
        /// </summary>
        public static class HorizontalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Center = "Center";
            public const string Right = "Right";
        }

        /// <summary>
        /// Allowed text values for VerticalAlignment; Default is "&lt;default&gt;", the value
        /// Initialize assigns.
        /// </summary>
        public static class VerticalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Top = "Top";
            public const string Middle = "Middle";
            public const string Bottom = "Bottom";
        }

       /// <summary>
       /// Name of the source pattern element, or "&lt;Unknown&gt;" until LoadFrom runs.
       /// </summary>
       protected string  m_ElementName;
        private string  m_Name;
        /// <summary>
        /// Each Is...Default flag is true until the paired value is assigned through its setter or
        /// loaded as non-default; SaveTo skips attributes whose flag is true.
        /// </summary>
        private bool m_IsNameDefault;
        private string  m_Description;
        private bool m_IsDescriptionDefault;
        private string  m_NameData;
        private bool m_IsNameDataDefault;
        private string  m_DescriptionData;
        private bool m_IsDescriptionDataDefault;
        private string  m_HorizontalAlignment;
        private bool m_IsHorizontalAlignmentDefault;
        private string  m_VerticalAlignment;
        private bool m_IsVerticalAlignmentDefault;
        private string  m_ThemeClass;
        private bool m_IsThemeClassDefault;
        private string  m_AttributeCellThemeClass;
        private bool m_IsAttributeCellThemeClassDefault;
        private string  m_LabelThemeClass;
        private bool m_IsLabelThemeClassDefault;
        private string  m_LabelCellThemeClass;
        private bool m_IsLabelCellThemeClassDefault;
        /// <summary>
        /// Integer attribute saved as "extend"; its default is 0.
        /// </summary>
        private int  m_Extend;
        private bool m_IsExtendDefault;
        /// <summary>
        /// Optional child; null means SaveTo writes no "link" child and GetElement returns null for
        /// a "link" segment.
        /// </summary>
        private LinkElement  m_Link;
        private DocumentationElement  m_Documentation;

        private IPXParameterRequestInstanceElement  m_Parent;

        private string m_InternalPath;

        public LabelElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every attribute and flag and creates a new documentation list parented to this
        /// label. Link becomes null, while m_Parent and m_InternalPath keep their values.
        /// </summary>
        public void  Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Name = "";
            m_IsNameDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_NameData = "";
            m_IsNameDataDefault = true;
            m_DescriptionData = "";
            m_IsDescriptionDataDefault = true;
            m_HorizontalAlignment = "<default>";
            m_IsHorizontalAlignmentDefault = true;
            m_VerticalAlignment = "<default>";
            m_IsVerticalAlignmentDefault = true;
            // ThemeClass is the only attribute that defaults to null rather than text.
            // SaveAttribute skips null values, so a null theme class is never written, even after
            // the setter has cleared its flag.
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;
            m_AttributeCellThemeClass = "";
            m_IsAttributeCellThemeClassDefault = true;
            m_LabelThemeClass = "";
            m_IsLabelThemeClassDefault = true;
            m_LabelCellThemeClass = "";
            m_IsLabelCellThemeClassDefault = true;
            m_Extend = (0);
            m_IsExtendDefault = true;
            m_Link = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Reading this while Parent is null throws NullReferenceException.
        /// </summary>
        public PXParameterRequestInstance  Instance
        {
            get { return Parent.Instance; }
        }

        public IPXParameterRequestInstanceElement  Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string  ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Like every attribute setter below, this clears the default flag on any assignment,
        /// including assigning the current value, so SaveTo will write the attribute.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }

        public string NameData
        {
            get { return m_NameData; }
            set
            {
                m_NameData = value;
                m_IsNameDataDefault = false;
            }
        }

        public string DescriptionData
        {
            get { return m_DescriptionData; }
            set
            {
                m_DescriptionData = value;
                m_IsDescriptionDataDefault = false;
            }
        }

        public string HorizontalAlignment
        {
            get { return m_HorizontalAlignment; }
            set
            {
                m_HorizontalAlignment = value;
                m_IsHorizontalAlignmentDefault = false;
            }
        }

        public string VerticalAlignment
        {
            get { return m_VerticalAlignment; }
            set
            {
                m_VerticalAlignment = value;
                m_IsVerticalAlignmentDefault = false;
            }
        }

        public string ThemeClass
        {
            get { return m_ThemeClass; }
            set
            {
                m_ThemeClass = value;
                m_IsThemeClassDefault = false;
            }
        }

        public string AttributeCellThemeClass
        {
            get { return m_AttributeCellThemeClass; }
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }

        public string LabelThemeClass
        {
            get { return m_LabelThemeClass; }
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }

        public string LabelCellThemeClass
        {
            get { return m_LabelCellThemeClass; }
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }

        /// <summary>
        /// A value set here is always written by SaveTo, because the boxed int is never null.
        /// </summary>
        public int Extend
        {
            get { return m_Extend; }
            set
            {
                m_Extend = value;
                m_IsExtendDefault = false;
            }
        }

        /// <summary>
        /// A non-null link gets this label as its parent; assigning null just removes the link. A
        /// replaced link keeps its old parent.
        /// </summary>
        public LinkElement  Link
        {
            get { return m_Link; }
            set
            {
                m_Link = value;
                if (m_Link != null)
                {
                    m_Link.Parent = this;
                }
            }
        }

        public DocumentationElement  Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Appends a new empty documentation content and returns it to the caller.
        /// </summary>
        public DocumentationContentElement  AddDocumentationContent()
        {
            DocumentationContentElement  result = new DocumentationContentElement();
            m_Documentation.Add(result);
            return result;
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Reads eleven attributes by their serialized names together with their default flags,
        /// then loads the children. Throws PatternInstanceException when the element type is not
        /// "Label".
        /// </summary>
        internal void  LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "Label")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Label"));
            }
            // Runs before reading so stale link and documentation state is dropped.
            Initialize();
            m_ElementName = element.Name;
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            m_NameData = element.Attributes.GetPropertyValue<string>("nameData");
            m_IsNameDataDefault = element.Attributes.IsPropertyDefault("nameData");
            m_DescriptionData = element.Attributes.GetPropertyValue<string>("descriptionData");
            m_IsDescriptionDataDefault = element.Attributes.IsPropertyDefault("descriptionData");
            m_HorizontalAlignment = element.Attributes.GetPropertyValue<string>("horizontalAlignment");
            m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");
            m_VerticalAlignment = element.Attributes.GetPropertyValue<string>("verticalAlignment");
            m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");
            m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
            m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
            m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
            m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
            // Read as int, so the stored property must convert to an integer.
            m_Extend = element.Attributes.GetPropertyValue<int>("extend");
            m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");

            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    // Each "link" child replaces the previous one through the Link setter, so if
                    // several exist, the last one read is kept and parented to this label.
                    case "link":
                        LinkElement  child_0 = new LinkElement();
                        child_0.LoadFrom(childElement);
                        Link = child_0;
                        break;
                    // Contents of every "documentation" child are appended in order; children with
                    // other names are ignored.
                    case "documentation":
                        foreach (PatternInstanceElement childContentElement in childElement.Children)
                        {
                            DocumentationContentElement  childContent = new DocumentationContentElement();
                            childContent.LoadFrom(childContentElement);
                            Documentation.Add(childContent);
                        }
                        break;
                }
            }
        }

        internal void  SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "Label")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Label"));
            }
            // Clears the target so nothing from an earlier save remains before the attributes are
            // written.
            element.Initialize();
            // Marker set silently for the duration of the write and reset silently after the
            // children are saved.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Attributes are written only when explicitly set and non-null. For example, after
            // setting HorizontalAlignment to "Left" and nothing else, only "horizontalAlignment"
            // is written.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "nameData", m_NameData, m_IsNameDataDefault);
            SaveAttribute(element, "descriptionData", m_DescriptionData, m_IsDescriptionDataDefault);
            SaveAttribute(element, "horizontalAlignment", m_HorizontalAlignment, m_IsHorizontalAlignmentDefault);
            SaveAttribute(element, "verticalAlignment", m_VerticalAlignment, m_IsVerticalAlignmentDefault);
            SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
            SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
            SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
            SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
            SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);

            // The link is saved under a single "link" child, which LoadFrom reads back through the
            // Link setter.
            if (m_Link != null)
            {
                PatternInstanceElement  childElement = element.Children.AddNewElement("link");
                m_Link.SaveTo(childElement);
            }
            if (m_Documentation != null)
            {
                // The documentation node is created only when there is content, so the lookup in
                // the loop never sees a missing child.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                };
                foreach (DocumentationContentElement  documentationContent in Documentation)
                {
                    PatternInstanceElement  element_0 = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContent.SaveTo(element_0);
                }
            }
            // Copied from the target after writing so the path matches the element just saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when it is non-default and non-null; otherwise the initialized
        /// target keeps its own default.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Copying through the setters marks all eleven attributes as non-default on the clone,
        /// even those that were default here. The clone's SaveTo therefore writes every non-null
        /// value, such as "&lt;default&gt;" alignments and an extend of 0. Parent, ElementName and
        /// InternalPath are not copied.
        /// </summary>
        public LabelElement  Clone()
        {
            LabelElement  result = new LabelElement();
            result.Name = Name;
            result.Description = Description;
            result.NameData = NameData;
            result.DescriptionData = DescriptionData;
            result.HorizontalAlignment = HorizontalAlignment;
            result.VerticalAlignment = VerticalAlignment;
            result.ThemeClass = ThemeClass;
            result.AttributeCellThemeClass = AttributeCellThemeClass;
            result.LabelThemeClass = LabelThemeClass;
            result.LabelCellThemeClass = LabelCellThemeClass;
            result.Extend = Extend;

            if (Link != null)
            {
                // The cloned link is parented to the new label by the Link setter.
                result.Link = Link.Clone();
            }
            foreach (DocumentationContentElement  childContent in Documentation)
            {
                result.Documentation.Add(childContent.Clone());
            }
            return result;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Consumes segments from the front of the caller's list. An empty path returns this label.
        /// Any index parsed from the "link" segment is ignored, because a label has at most one
        /// link.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) { return this; }
            string childName = null;
            int childIndex;
            PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);
            switch (childName)
            {
                // Gives null when there is no link; otherwise the rest of the path is passed to
                // the link.
                case "link":
                    if (Link != null)
                    {
                        return Link.GetElement(path);
                    }
                    return null;
                // A path ending here returns the whole documentation list. Otherwise the next
                // segment must parse to "content", and its index selects the item, with null
                // returned outside 0 to Count-1.
                case "documentation":
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }
                    string childName_0 = null;
                    int childIndex_0;
                    PXParameterRequestInstance.ParseChildPath(path[0], out childName_0, out childIndex_0);
                    if (childName_0 != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName_0, GetType()));
                    }
                    path.RemoveAt(0);
                    if ((Documentation != null) && (childIndex_0 >= 0) && (childIndex_0 < Documentation.Count))
                    {
                        return Documentation[childIndex_0].GetElement(path);
                    }
                    return null;
            }
            // First segments other than "link" and "documentation" are rejected.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        public override string ToString()
        {
            return "Label";
        }
	}   
}
