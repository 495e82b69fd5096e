/*
 * Holds the settings of a Label pattern-instance element: name, description, horizontal and
 * vertical alignment, theme class and an integer extend. Each value is paired with a flag telling
 * whether it still holds its default, and the element also carries a documentation block of
 * content entries. LoadFrom rebuilds this state from a Label PatternInstanceElement, and SaveTo
 * writes it back, emitting only values that are flagged as explicitly set and are not null. Clone
 * produces a copy without parent or path, and GetElement walks a path into the documentation
 * entries.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;

using SyriVia.Patterns.PXTools;
using Artech.Common.Properties;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXWorkWith
{
    public class LabelElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Name of this element in the instance tree; it is "&lt;Unknown&gt;" until LoadFrom copies
		/// it from the source element.
		/// </summary>
		protected string m_ElementName;
	    
		// Attributes value holders.
		private string m_Name;
		/// <summary>
		/// Each m_IsXDefault flag is true while the matching value is still its default; setters
		/// clear it, and SaveTo writes only values whose flag is false.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		/// <summary>
		/// Starts as "&lt;default&gt;", the same text as HorizontalAlignmentValue.Default.
		/// </summary>
		private string m_HorizontalAlignment;
		private bool m_IsHorizontalAlignmentDefault;
		private string m_VerticalAlignment;
		private bool m_IsVerticalAlignmentDefault;
		private string m_ThemeClass;
		// m_ThemeClass defaults to null.
		private bool m_IsThemeClassDefault;
		/// <summary>
		/// A value type, so SaveTo never sees it as null; only its default flag decides whether it
		/// is written.
		/// </summary>
		private int m_Extend;
		private bool m_IsExtendDefault;

		// Child objects.
		private DocumentationElement m_Documentation;


		public LabelElement()
		{
			Initialize();
		}

		/// <summary>
		/// Puts every value back to its default, flags each one as default and replaces the
		/// documentation block with a new empty one, dropping any content held before.
		/// </summary>
		public void Initialize()
		{
	        m_ElementName = "<Unknown>";
            
            m_Name = "";
            m_IsNameDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_HorizontalAlignment = "<default>";
            m_IsHorizontalAlignmentDefault = true;
            m_VerticalAlignment = "<default>";
            m_IsVerticalAlignmentDefault = true;
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;
            m_Extend = 0;
            m_IsExtendDefault = true;

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
		}

        /// <summary>
        /// Resolved through the parent chain, so Parent must be assigned before this is read.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return this.Parent.Instance; }
        }

		// Parent object.
		private IPXWorkWithInstanceElement m_Parent;
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

		internal string ElementName
		{
			get { return m_ElementName; }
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

		public string Description
		{
            get { return m_Description; }
			set
			{
                m_Description = value;
				m_IsDescriptionDefault = false;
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

		/// <summary>
		/// Assigning null clears the default flag, yet SaveTo still writes nothing, because it
		/// skips null values.
		/// </summary>
		public string ThemeClass
		{
            get { return m_ThemeClass; }
			set
			{
                m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
		}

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
        /// Known alignment texts; the HorizontalAlignment setter accepts any string and does not
        /// check it against these.
        /// </summary>
        public static class HorizontalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Left   = "Left";
            public const string Center = "Center";
            public const string Right  = "Right";
        }

        /// <summary>
        /// Known vertical alignment texts; VerticalAlignment likewise stores whatever string it is
        /// given.
        /// </summary>
        public static class VerticalAlignmentValue
        {
            public const string Default = "<default>";
            public const string Top    = "Top";
            public const string Middle = "Middle";
            public const string Bottom = "Bottom";
        }

		public DocumentationElement Documentation
		{
            get { return m_Documentation; }
		}
	    
        /// <summary>
        /// Creates a new DocumentationContent object and adds it to the collection.
        /// </summary>
        /// <returns>The new object that was added.</returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            // The entry is created empty and returned so the caller can fill it in.
            DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
            m_Documentation.Add(newDocumentationContent);
            return newDocumentationContent;
        }


        // Internal path to create context menus for elements.
        private string m_InternalPath;
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

            // Assigned before the type check, so a rejected element still sets this path.
            this.InternalPath = element.InternalPath;

            if (element.Type != "Label")
			{
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'", 
                    this.GetType().FullName, "Label"));
			}

            // Start from scratch and load values from the specified element.
            this.Initialize(); 

            // Assigned after Initialize, which would otherwise leave it at "<Unknown>".
            m_ElementName = element.Name;

            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            m_HorizontalAlignment = element.Attributes.GetPropertyValue<string>("horizontalAlignment");
            m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");
            m_VerticalAlignment = element.Attributes.GetPropertyValue<string>("verticalAlignment");
            m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");
            m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
            // Read as int, matching the int value that SaveTo stores under "extend".
            m_Extend = element.Attributes.GetPropertyValue<int>("extend");
            m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");

            // Load child objects.
            // ---------------------------------------------------------------
            foreach (PatternInstanceElement innerElement in element.Children)
            {
                // Only "documentation" children are read, each of its children becoming one
                // content entry; children with any other name are ignored.
                switch (innerElement.Name)
                {
                    case "documentation":
                        foreach (PatternInstanceElement e in innerElement.Children)
                        {
                            DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
                            newDocumentationContent.LoadFrom(e);
                            this.Documentation.Add(newDocumentationContent);
                        }
                        break;
                }
            }
		}

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "Label")
            {
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'", 
                    this.GetType().FullName, "Label"));
            }
            // Start from scratch, so any value not to be serialized gets removed.
            element.Initialize(); 

            // This is to prevent save events fired by silenced changes.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

  			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "horizontalAlignment", m_HorizontalAlignment, m_IsHorizontalAlignmentDefault);
			SaveAttribute(element, "verticalAlignment", m_VerticalAlignment, m_IsVerticalAlignmentDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			// Passing the int boxes it, so the null test never skips it. For example, Extend set
			// to 0 is written as 0, while an untouched Extend is not written.
			SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);

            // Save child objects.
            // ---------------------------------------------------------------
            if (this.Documentation != null)
            {
                // The "documentation" child is created before the loop, because each iteration
                // looks it up by name; with no content the loop does no lookup and nothing is
                // emitted.
                if (this.Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationElement in this.Documentation)
                {
                    PatternInstanceElement innerElement2 = 
                        element.Children["documentation"].Children.AddNewElement("content");
                    documentationElement.SaveTo(innerElement2);
                }
            }

            // The path is read from the element after it has been written, keeping this object in
            // step with it.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes the value only when it is flagged as set and is not null.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

		/// <summary>
		/// Copies through the setters, so all six values are flagged as set in the clone. For
		/// example, an untouched "&lt;default&gt;" alignment becomes an explicit "&lt;default&gt;"
		/// that SaveTo will write. ElementName, InternalPath and Parent are not copied.
		/// </summary>
		public LabelElement Clone()
		{
			LabelElement clone = new LabelElement();
			
			clone.Name = this.Name;
			clone.Description = this.Description;
			clone.HorizontalAlignment = this.HorizontalAlignment;
			clone.VerticalAlignment = this.VerticalAlignment;
			clone.ThemeClass = this.ThemeClass;
			clone.Extend = this.Extend;
            foreach (DocumentationContentElement innerElement in this.Documentation)
            {
                clone.Documentation.Add(innerElement.Clone());
            }
            
            return clone;
		}

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Follows a path of segments, removing each segment it consumes from the caller's list. An
        /// empty path yields this label, and "documentation" is the only child name accepted.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName;
            int childIndex;
            // The index parsed from this first segment is not used, since "documentation" is a
            // single block.
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch (childName)
            {
                case "documentation":
                    if (path.Count == 0)
                    {
                        return this.Documentation;
                    }
                    string contentName;
                    int contentIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
                    // Below "documentation", only "content" segments are valid; any other name
                    // throws, and the message shows both segment names.
                    if (contentName != "content")
                    {
                        throw new PatternInstanceException(String.Format(
                            "Child '{0}' not found in '{1}'.", childName + "/" + contentName, this.GetType()));
                    }
                    path.RemoveAt(0);
                    // Example: with one content entry, index 0 descends into it, while index 1
                    // returns null.
                    if (this.Documentation != null && contentIndex >= 0 && contentIndex < this.Documentation.Count)
                    {
                        return this.Documentation[contentIndex].GetElement(path);
                    }
                    return null;
            }

            throw new PatternInstanceException(String.Format(
                "Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        public override string ToString()
        {
            return "Label";
        }
	}
}
