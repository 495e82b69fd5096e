/*
 * Holds a security tab within a sections list (a name and a code, both defaulting to "Security",
 * plus a collection of sub-tables and documentation contents) and maps it to a
 * PatternInstanceElement node of type "SecurityTab". LoadFrom resets the object, reads name and
 * code with their default flags, and loads the children of "subTables" and "documentation". SaveTo
 * clears the node, writes only the attributes that were set, then writes each sub-table as a
 * "subTable" element and each content entry under "documentation". GetElement resolves a path to
 * the tab, either collection, or one entry in them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SecurityTabElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		private string m_Name;
		/// <summary>
		/// True until Name is assigned or loaded as non-default. While it is true, SaveTo leaves
		/// the name attribute out, so the "Security" default is not written.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Code;
		private bool m_IsCodeDefault;
		private SecurityTabSubTablesElement m_SubTables;
		private DocumentationElement m_Documentation;
		private SectionsElement m_Parent;
		private string m_InternalPath;
		public SecurityTabElement()
		{
			Initialize();
		}
		/// <summary>
		/// Creates both child collections with this tab as Parent. Their element names, "subTables"
		/// and "documentation", are the child node names LoadFrom and SaveTo use. Because LoadFrom
		/// calls this, earlier references to either collection are replaced on load.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "Security";
			m_IsNameDefault = true;
			m_Code = "Security";
			m_IsCodeDefault = true;
			m_SubTables = new SecurityTabSubTablesElement();
			m_SubTables.Parent = this;
			m_SubTables.ElementName = "subTables";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		/// <summary>
		/// Goes through Parent, so the tab must belong to a sections element first; otherwise this
		/// access throws NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get { return Parent.Instance; }
		}
		public SectionsElement Parent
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
		public string Name
		{
			get { return m_Name; }
			// Any assignment clears the default flag, so SaveTo writes a non-null name even if it
			// equals "Security".
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		public string Code
		{
			get { return m_Code; }
			set
			{
				m_Code = value;
				m_IsCodeDefault = false;
			}
		}
		public SecurityTabSubTablesElement SubTables
		{
			get { return m_SubTables; }
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		/// <summary>
		/// Appends a new, empty sub-table to the tab's collection and returns it so the caller can
		/// fill it in.
		/// </summary>
		public SecurityTabSubTableElement AddSecurityTabSubTable()
		{
			SecurityTabSubTableElement element = new SecurityTabSubTableElement();
			m_SubTables.Add(element);
			return element;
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
		/// Resets first, then overwrites name and code with what the node's attributes return,
		/// together with their default flags, replacing the "Security" values set by Initialize.
		/// Children named "subTables" and "documentation" each have their own children loaded, in
		/// order, into the matching collection; other names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "SecurityTab")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "SecurityTab"));
			}
			Initialize();
			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Code = element.Attributes.GetPropertyValue<string>("code");
			m_IsCodeDefault = element.Attributes.IsPropertyDefault("code");
			foreach (PatternInstanceElement xmlElement in element.Children)
			{
				switch (xmlElement.Name)
				{ 
					case "subTables":
						foreach (PatternInstanceElement xmlSubElement in xmlElement.Children)
						{
							SecurityTabSubTableElement SecurityTabSubTable = new SecurityTabSubTableElement();
							SecurityTabSubTable.LoadFrom(xmlSubElement);
							this.SubTables.Add(SecurityTabSubTable);
						}
						break;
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
		/// Clears the node and sets the serializing flag while it writes name and code (only those
		/// set and non-null), then the sub-tables and documentation. It then reads InternalPath
		/// back from the node and resets the flag.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "SecurityTab")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "SecurityTab"));
			}
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "code", m_Code, m_IsCodeDefault);
			// Each sub-table is saved into a new "subTable" element appended to the node's child
			// named "subTables", in collection order.
			if (m_SubTables != null)
			{
				foreach (SecurityTabSubTableElement SecurityTabSubTable in SubTables)
				{
					PatternInstanceElement elemSecurityTabSubTable = element.Children["subTables"].Children.AddNewElement("subTable");
					SecurityTabSubTable.SaveTo(elemSecurityTabSubTable);
				}
			}
			if (m_Documentation != null)
			{
				// The "documentation" child is added only when there is content; with none, the
				// loop does not run and no lookup by that name is made.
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
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Name and Code go through the setters, so the copy counts both as set and SaveTo writes
		/// them even when they are still "Security". Sub-tables and contents are cloned one by one
		/// into the copy's own collections.
		/// </summary>
		public SecurityTabElement Clone()
		{
			SecurityTabElement element = new SecurityTabElement();
			element.Name = Name;
			element.Code = Code;
			foreach (SecurityTabSubTableElement SecurityTabSubTable in SubTables)
			{
				element.SubTables.Add(SecurityTabSubTable.Clone());
			}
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
		/// Consumes segments from the caller's list. "subTables" alone returns the collection.
		/// Followed by a "subTable" segment with index i, it returns sub-table i resolved on the
		/// rest of the path; with two sub-tables, index 1 gives the second and index 2 gives null.
		/// "documentation" works the same way with "content" segments. A wrong second name throws,
		/// quoting both names joined by a slash, and an unknown first name also throws.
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
				case "subTables":
					if (path.Count == 0)
					{
						return this.SubTables;
					}
					else {
						string childNameSecurityTabSubTable;
						int childIndexSecurityTabSubTable;
						PXWorkWithInstance.ParseChildPath(path[0], out childNameSecurityTabSubTable, out childIndexSecurityTabSubTable);
						if (childNameSecurityTabSubTable != "subTable")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + childNameSecurityTabSubTable, this.GetType()));
						}
						path.RemoveAt(0);
						if ((this.SubTables != null) && (childIndexSecurityTabSubTable >= 0) && (childIndexSecurityTabSubTable < this.SubTables.Count))
						{
							return this.SubTables[childIndexSecurityTabSubTable].GetElement(path);
						}
						else {
							return null;
						}
					}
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
		/// Fixed display label; it does not reflect the Name or Code values.
		/// </summary>
		public override string ToString()
		{
			return "Security Tab";
		}
	}
}
