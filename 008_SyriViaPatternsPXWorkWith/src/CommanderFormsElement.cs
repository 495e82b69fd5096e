/*
 * Holds the editable state of a CommanderForms pattern-instance element. That state is three
 * string attributes, each paired with a flag telling whether it still holds its default, plus a
 * collection of form children and a documentation block. LoadFrom rebuilds this state from a
 * PatternInstanceElement tree, and SaveTo writes it back, emitting only attributes flagged as
 * explicitly set. Forms added to the Forms collection get this object as their Parent through an
 * ItemAdded handler, so the parent link holds whether a form comes from loading, cloning or
 * AddCommanderForm. GetElement walks a path of child segments down to a nested element.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;

using SyriVia.Patterns.PXTools;
using Artech.Common.Properties;
using Artech.Common.Collections;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXWorkWith
{
    public class CommanderFormsElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Name of this element in the instance tree; it is "&lt;Unknown&gt;" until LoadFrom copies
		/// it from the source element, and Clone does not carry it over.
		/// </summary>
		protected string m_ElementName;
	    
		// Attributes value holders.
		private string m_Name;
		/// <summary>
		/// Each m_IsXDefault flag is true while the matching value is still its default; the
		/// property setters clear it, and SaveTo writes only values whose flag is false.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Width;
		private bool m_IsWidthDefault;
		private string m_Height;
		private bool m_IsHeightDefault;

		// Child objects.
		private BaseCollection<CommanderFormElement> m_Forms;
		private DocumentationElement m_Documentation;


		public CommanderFormsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets the attributes to empty strings flagged as default and replaces both child
		/// containers with new, empty ones, so forms or documentation held before are dropped
		/// rather than cleared in place; LoadFrom relies on this to start from scratch.
		/// </summary>
		public void Initialize()
		{
	        m_ElementName = "<Unknown>";
            
            m_Name = "";
            m_IsNameDefault = true;
            m_Width = "";
            m_IsWidthDefault = true;
            m_Height = "";
            m_IsHeightDefault = true;

            m_Forms = new BaseCollection<CommanderFormElement>();
            // Because the collection is new, the handler must be attached again here; with it,
            // every form added through Forms, by any caller, gets this object as its Parent.
            m_Forms.ItemAdded += new EventHandler<CollectionItemEventArgs<CommanderFormElement>>(Forms_ItemAdded);
            m_Documentation = new DocumentationElement();
            // The block is named "documentation", the same child name that SaveTo writes and
            // GetElement matches.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
		}

        /// <summary>
        /// Resolved through the parent chain, so this works only once Parent has been assigned; on
        /// an element with no parent the call throws.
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

		/// <summary>
		/// Assigning any value, even the empty string the field already holds, marks Name as
		/// explicitly set, so SaveTo will write it.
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

		public string Width
		{
            get { return m_Width; }
			set
			{
                m_Width = value;
				m_IsWidthDefault = false;
			}
		}

		public string Height
		{
            get { return m_Height; }
			set
			{
                m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		public IBaseCollection<CommanderFormElement> Forms
		{
            get { return m_Forms; }
		}

		public DocumentationElement Documentation
		{
            get { return m_Documentation; }
		}
	    
        /// <summary>
        /// Creates a new CommanderForm object and adds it to the collection.
        /// </summary>
        /// <returns>The new object that was added.</returns>
        public CommanderFormElement AddCommanderForm()
        {
            // Adding through m_Forms raises ItemAdded, which sets the new form's Parent before the
            // form is returned.
            CommanderFormElement newCommanderForm = new CommanderFormElement();
            m_Forms.Add(newCommanderForm);
            return newCommanderForm;
        }

        private void Forms_ItemAdded(object sender, CollectionItemEventArgs<CommanderFormElement> e)
        {
            // e.Data is the form just added; giving it this Parent lets the form reach Instance
            // through this element.
            e.Data.Parent = this;
        }
        
        /// <summary>
        /// Creates a new DocumentationContent object and adds it to the collection.
        /// </summary>
        /// <returns>The new object that was added.</returns>
        public DocumentationContentElement AddDocumentationContent()
        {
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

            // InternalPath is copied before the type check, so a call that throws for a wrong type
            // still leaves this element holding the rejected element's path.
            this.InternalPath = element.InternalPath;

            if (element.Type != "CommanderForms")
			{
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'", 
                    this.GetType().FullName, "CommanderForms"));
			}

            // Start from scratch and load values from the specified element.
            this.Initialize(); 

            // Assigned after Initialize, which would otherwise leave it at "<Unknown>".
            m_ElementName = element.Name;

            m_Name = element.Attributes.GetPropertyValue<string>("name");
            // The default flags come from the source element, so a value it reports as default
            // stays default here and SaveTo will not write it back.
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Width = element.Attributes.GetPropertyValue<string>("width");
            m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
            m_Height = element.Attributes.GetPropertyValue<string>("height");
            m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

            // Load child objects.
            // ---------------------------------------------------------------
            foreach (PatternInstanceElement innerElement in element.Children)
            {
                // Children are dispatched by name: each "form" becomes a CommanderFormElement,
                // each child of "documentation" becomes one content entry, and children with any
                // other name are skipped.
                switch (innerElement.Name)
                {
                    case "form":
                        CommanderFormElement newCommanderForm = new CommanderFormElement();
                        newCommanderForm.LoadFrom(innerElement);
                        // Adding through Forms fires ItemAdded, so the loaded form gets this
                        // object as Parent.
                        this.Forms.Add(newCommanderForm);
                        break;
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
            // The target must already be a CommanderForms element; a different type, or a null
            // element, throws before anything in it is cleared.
            if (element.Type != "CommanderForms")
            {
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'", 
                    this.GetType().FullName, "CommanderForms"));
            }
            // Start from scratch, so any value not to be serialized gets removed.
            element.Initialize(); 

            // This is to prevent save events fired by silenced changes.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

  			// Only explicitly set, non-null values reach the element. For example, a freshly
  			// constructed object writes no attributes, while one with Width = "" assigned writes
  			// width as an empty string.
  			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);

            // Save child objects.
            // ---------------------------------------------------------------
            if (this.Forms != null)
            {
                foreach (CommanderFormElement formElement in this.Forms)
                {
                    // Each form gets its own new "form" child, in collection order, and fills that
                    // child itself.
                    PatternInstanceElement innerElement = element.Children.AddNewElement("form");
                    formElement.SaveTo(innerElement);
                }
            }
            if (this.Documentation != null)
            {
                // The "documentation" child is created only when there is content, and before the
                // loop, because each iteration looks it up by name; with zero entries the loop
                // does no lookup and nothing is emitted.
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
        /// Skips default-flagged and null values; attValue is typed object so the same helper takes
        /// any attribute value.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

		/// <summary>
		/// Copies through the public setters, so the clone's Name, Width and Height are all flagged
		/// as set and SaveTo will write them, even where this element still held defaults. Forms
		/// and documentation entries are cloned one by one; ElementName, InternalPath and Parent
		/// are not copied.
		/// </summary>
		public CommanderFormsElement Clone()
		{
			CommanderFormsElement clone = new CommanderFormsElement();
			
			clone.Name = this.Name;
			clone.Width = this.Width;
			clone.Height = this.Height;
            foreach (CommanderFormElement innerElement in this.Forms)
            {
                // Adding to clone.Forms fires the clone's ItemAdded handler, which makes the clone
                // the copied form's Parent.
                clone.Forms.Add(innerElement.Clone());
            }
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
        /// Follows a path of segments from this element, removing each segment it consumes from the
        /// caller's list. An empty path yields this element, an out-of-range index yields null, and
        /// an unknown child name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName;
            int childIndex;
            // Splits the first segment into a child name and an index; the index is used only for
            // "form".
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch (childName)
            {
                case "form":
                    IList<CommanderFormElement> forms = this.Forms;
                    if (forms != null && childIndex >= 0 && childIndex < forms.Count)
                    {
                        return forms[childIndex].GetElement(path);
                    }
                    return null;
                case "documentation":
                    // A path ending at "documentation" returns the block itself; otherwise the
                    // next segment must name a "content" entry.
                    if (path.Count == 0)
                    {
                        return this.Documentation;
                    }
                    string contentName;
                    int contentIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
                    if (contentName != "content")
                    {
                        throw new PatternInstanceException(String.Format(
                            "Child '{0}' not found in '{1}'.", childName + "/" + contentName, this.GetType()));
                    }
                    path.RemoveAt(0);
                    // Example: with two content entries, index 1 descends into the second entry,
                    // while index 2 or -1 returns null.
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
            return "CommanderForms";
        }
	}
}
