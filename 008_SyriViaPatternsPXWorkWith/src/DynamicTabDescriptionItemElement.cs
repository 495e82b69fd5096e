/*
 * Holds one description item of a dynamic tab (a value, a description and documentation contents)
 * and maps it to and from a PatternInstanceElement node of type "DynamicTabDescriptionItem".
 * LoadFrom resets the object, reads the two attributes, and loads each child of a "documentation"
 * child as a content element. SaveTo clears the node, writes back only the attributes that were
 * set, then writes the documentation. Each string has an IsDefault flag: setters clear it, loading
 * takes it from the node, and SaveTo uses it to decide whether to write the attribute. GetElement
 * resolves a path down to this item, its documentation or one content entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class DynamicTabDescriptionItemElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		private string m_Value;
		/// <summary>
		/// True while Value still holds the "" default from Initialize; while it is true, SaveTo
		/// does not write the value attribute.
		/// </summary>
		private bool m_IsValueDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private DocumentationElement m_Documentation;
		private DynamicTabsElement m_Parent;
		private string m_InternalPath;
		public DynamicTabDescriptionItemElement()
		{
			Initialize();
		}
		/// <summary>
		/// Resets every field to its default and builds a new, empty documentation collection with
		/// this item as Parent. LoadFrom calls this, so a Documentation reference taken before a
		/// load is not the collection the item uses afterwards.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Value = "";
			m_IsValueDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		/// <summary>
		/// Reaches the instance through Parent, so Parent must be set first; with no parent this
		/// access throws NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get { return Parent.Instance; }
		}
		public DynamicTabsElement Parent
		{
			get { return m_Parent; }
			internal set
			{
				m_Parent = value;
			}
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public string Value
		{
			get { return m_Value; }
			// Any assignment, even of "", clears the default flag, so SaveTo writes the value
			// afterwards unless it is null.
			set
			{
				m_Value = value;
				m_IsValueDefault = false;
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
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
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
			internal set
			{
				m_InternalPath = value;
			}
		}
		/// <summary>
		/// Rebuilds the item from a node. After the type check it resets all state, then takes the
		/// name, both attributes and their default flags from the node. Each child of a
		/// "documentation" child becomes a content element; children with any other name are
		/// ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabDescriptionItem")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DynamicTabDescriptionItem"));
			}
			Initialize();
			m_ElementName = element.Name;
			m_Value = element.Attributes.GetPropertyValue<string>("value");
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			foreach (PatternInstanceElement xmlElement in element.Children)
			{
				switch (xmlElement.Name)
				{ 
					case "documentation":
						foreach (PatternInstanceElement xmlSubElement in xmlElement.Children)
						{
							DocumentationContentElement DocumentationContent = new DocumentationContentElement();
							DocumentationContent.LoadFrom(xmlSubElement);
							this.Documentation.Add(DocumentationContent);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Rewrites the node from scratch. element.Initialize clears it, and the serializing flag
		/// is set on its attributes while values are written and reset at the end. InternalPath is
		/// read back from the node so it matches where the item was saved.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabDescriptionItem")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DynamicTabDescriptionItem"));
			}
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			// The "documentation" child is created only when there is content. With zero entries
			// the loop body never runs, so the lookup by name is never made for a child that was
			// not added.
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement DocumentationContent in Documentation)
				{
					PatternInstanceElement elemDocumentationContent = element.Children["documentation"].Children.AddNewElement("content");
					DocumentationContent.SaveTo(elemDocumentationContent);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes an attribute only when it was set and is non-null. For example, after Value = "A"
		/// the node gets value="A", while a Value never assigned is not written at all.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Makes a detached copy. Values go through the setters, so the copy marks both as set even
		/// when the source still had defaults. Each documentation content is cloned rather than
		/// shared, and Parent, element name and InternalPath are not copied.
		/// </summary>
		public DynamicTabDescriptionItemElement Clone()
		{
			DynamicTabDescriptionItemElement element = new DynamicTabDescriptionItemElement();
			element.Value = Value;
			element.Description = Description;
			foreach (DocumentationContentElement DocumentationContent in Documentation)
			{
				element.Documentation.Add(DocumentationContent.Clone());
			}
			return element;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// Walks the path one segment at a time and removes segments from the caller's list as it
		/// goes. An empty path returns this item. "documentation" alone returns the collection.
		/// "documentation" followed by a "content" segment with index i returns entry i resolved on
		/// the rest of the path, or null when i is outside 0..Count-1. Any other name throws
		/// PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childName;
			int childIndex;
			// ParseChildPath splits the segment into a name and an index; for this segment only
			// the name is used.
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			switch (childName)
			{ 
				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					else {
						string childNameDocumentationContent;
						int childIndexDocumentationContent;
						PXWorkWithInstance.ParseChildPath(path[0], out childNameDocumentationContent, out childIndexDocumentationContent);
						if (childNameDocumentationContent != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + childNameDocumentationContent, this.GetType()));
						}
						path.RemoveAt(0);
						if ((this.Documentation != null) && (childIndexDocumentationContent >= 0) && (childIndexDocumentationContent < this.Documentation.Count))
						{
							return this.Documentation[childIndexDocumentationContent].GetElement(path);
						}
						else {
							return null;
						}
					}
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}
		/// <summary>
		/// Fixed display label, independent of the item's values.
		/// </summary>
		public override string ToString()
		{
			return "Dynamic Tab Caption Item";
		}
	}
}
