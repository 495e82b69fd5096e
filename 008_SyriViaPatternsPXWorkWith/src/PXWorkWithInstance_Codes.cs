/*
 * Maps one "Code" pattern-instance element to an editable object with type, name and data strings
 * and a list of documentation contents, and back again. CodesElement is the collection of these:
 * it stamps its own Parent onto each CodeElement as it is added, so that an item's Instance
 * property can walk up to the owning PXWorkWithInstance. LoadFrom reads attributes and the
 * "documentation" children from a PatternInstanceElement, and SaveTo writes them back while
 * keeping track of which attributes were never set. GetElement resolves a list of path segments
 * down to this element, its documentation list or one documentation item.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Framework;
using Artech.Common.Framework.Commands;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Collection of CodeElement items whose own Parent must be assigned before any item is added,
	/// because each added item takes that Parent as its own.
	/// </summary>
	public class CodesElement : BaseCollection<CodeElement>
	{
		protected string	m_ElementName;
		/// <summary>
		/// Owner handed down to every added CodeElement; the collection itself never becomes an
		/// item's Parent.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;
		
		// Constructor
		internal CodesElement()
		{
			Initialize();
		}
		
		// Initialize
		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			// Wired once here, so every Add on the collection runs Collection_ItemAdded.
			ItemAdded += new EventHandler<CollectionItemEventArgs<CodeElement>>(Collection_ItemAdded);
		}
		
		// ElementName
		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		// Parent
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		
		// Collection_ItemAdded
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<CodeElement>	e)
		{
			// Adding to a collection without a Parent fails at this point, before the item is
			// given a Parent.
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of CodesElement must be set before adding elements.");
			}
			// The item's Parent is the collection's owner, not the collection, so
			// CodeElement.Instance skips a level.
			e.Data.Parent = Parent;
		}

		// ToString
		public override string  ToString()
		{
			return "Codes";
		}
	}

	public class CodeElement : IPXWorkWithInstanceElement
	{
		protected string		m_ElementName;
		private string			m_Type;
		/// <summary>
		/// Each m_Is…Default flag is true until the matching property setter runs or a load reports
		/// the attribute as non-default; SaveTo writes an attribute only when its flag is false.
		/// </summary>
		private bool			m_IsTypeDefault;
		private string			m_Name;
		private bool			m_IsNameDefault;
		private string			m_Data;
		private bool			m_IsDataDefault;
		private DocumentationElement		m_Documentation;
		private IPXWorkWithInstanceElement m_Parent;
		private string	m_InternalPath;
		
		// Constructor
		public CodeElement()
		{
			Initialize();
		}
		
		// Initialize
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Type = null;
			m_IsTypeDefault = true;
			m_Name = "";
			m_IsNameDefault = true;
			m_Data = "";
			m_IsDataDefault = true;
			// A fresh documentation list is built on every Initialize, so a reload or re-init
			// drops any earlier contents.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		
		// Instance
		public PXWorkWithInstance Instance
		{
			// Needs Parent to be set, as CodesElement does on Add; on an orphan element this
			// throws NullReferenceException.
			get { return Parent.Instance; }
		}
		
		// Parent
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		
		// ElementName
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		// Type
		public string Type
		{
			get { return m_Type; }
			// Assigning any value, even the same one or null, clears the default flag.
			set { m_Type = value; m_IsTypeDefault = false; }
		}
		
		// Name
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; m_IsNameDefault = false; }
		}
		
		// Data
		public string Data
		{
			get { return m_Data; }
			set { m_Data = value; m_IsDataDefault = false; }
		}
		
		// Documentation
		public DocumentationElement Documentation 
		{ 
			get { return m_Documentation; }
		}
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
		}

		// InternalPath
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set	{ m_InternalPath = value; }
		}

		// LoadFrom
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Code"));
			// Resets every field before reading, so nothing from a previous load or edit survives.
			this.Initialize();
			m_ElementName = element.Name;
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			// The value and its default flag come from the source attributes, so an attribute
			// absent in the source stays default and is not written back on save.
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Only "documentation" children are read; any other child name is skipped without
				// error.
				switch (childElement.Name)
				{
				case "documentation":
					foreach (PatternInstanceElement subChildElement in childElement.Children)
					{
						DocumentationContentElement contentElement = new DocumentationContentElement();
						contentElement.LoadFrom(subChildElement);
						Documentation.Add(contentElement);
					}
					break;
				}
			}
		}
		
		// SaveTo
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Code"));
			element.Initialize();
			// The serializing marker is set silently before attributes and children are written
			// and reset silently at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);
			if (m_Documentation != null)
			{
				// The "documentation" group node is only created when there is content, and the
				// loop below only runs then, so the indexer on the next lines always finds it.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement docContentElement in Documentation)
				{
					PatternInstanceElement docContentElementElement = element.Children["documentation"].Children.AddNewElement("content");
					docContentElement.SaveTo(docContentElementElement);
				}
			}
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		// SaveAttribute
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A value is written only if it was explicitly set and is non-null. For example, Type
			// left at its initial null writes nothing, and Name set to "" writes an empty "name"
			// attribute.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		// Clone
		public CodeElement Clone()
		{
			// Copies go through the setters, so every default flag in the copy becomes false and a
			// save of the copy writes each non-null attribute. Parent, InternalPath and
			// ElementName are not copied.
			CodeElement codeElement = new CodeElement();
			codeElement.Type = this.Type;
			codeElement.Name = this.Name;
			codeElement.Data = this.Data;
			foreach (DocumentationContentElement docContentElement in Documentation)
			{
				codeElement.Documentation.Add(docContentElement.Clone());
			}
			return codeElement;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		
		// GetElement
		internal object GetElement(List<string>	path)
		{
			// Consumes the caller's list: each segment used is removed, so the list is shorter
			// after the call. An empty path resolves to this element.
			if (path.Count == 0)
			{
				return this;
			}
			string firstChildName;
			int firstChildIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out firstChildName, out firstChildIndex);
			path.RemoveAt(0);
			switch (firstChildName)
			{
			case "documentation":
			{
				if (path.Count == 0)
				{
					return Documentation;
				}
				string nextChildName;
				int nextChildIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out nextChildName, out nextChildIndex);
				// Inside "documentation" the only valid child segment name is "content"; any other
				// name throws.
				if (nextChildName != "content")
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstChildName + "/" + nextChildName, this.GetType()));
				path.RemoveAt(0);
				// With three documentation items and a "content" segment that parses to index 2,
				// the rest of the path goes to the third item; index 3 or a negative index returns
				// null instead of throwing.
				if (Documentation != null && nextChildIndex >= 0 && nextChildIndex < Documentation.Count)
				{
					return Documentation[nextChildIndex].GetElement(path);
				}
				return null;
			}
			}
			// Reached for any first segment other than "documentation".
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstChildName, this.GetType()));
		}

		// ToString
		public override string  ToString()
		{
			// A null Type or Name formats as empty, giving for example "Code  name".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Code {0} {1}", Type, Name);
		}
	}
}
