using System;
using System.Collections.Generic;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Common;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// <para>Objects of this class hold descriptionAttribute properties.</para>
	/// 
	/// </summary>
	public class DescriptionAttributeElement : IPXWorkWithInstanceElement
	{
		#region Private Fields
		protected string m_ElementName;
		private string m_Name ;
		private bool m_IsNameDefault ;
		private string m_Description ;
		private bool m_IsDescriptionDefault ;
		private bool m_Public ;
		private bool m_IsPublicDefault ;
		private DocumentationElement m_Documentation;
		#endregion
		#region Constructors
		/// <summary>
		/// <para>Objects of this class hold descriptionAttribute properties.</para>
		/// 
		/// </summary>
		public 	DescriptionAttributeElement()
		{
			// Every constructor path goes through Initialize, so a new element starts with all
			// default flags set and an empty, already-parented documentation collection.
			Initialize();
		}
		public void Initialize()
		{
			// Resets all state, including documentation, so calling it again discards any content
			// loaded or added before. ElementName stays "<Unknown>" until LoadFrom replaces it
			// with the stored element's name.
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_Public = true;
			m_IsPublicDefault = true;
			m_Documentation = new DocumentationElement();
			// Documentation content resolves its owner through this link, so it must be set before
			// any content is added.
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion
		#region Paret and Instance
		public PXWorkWithInstance Instance
		{
			// Resolves the instance by walking up the parent chain. Throws NullReferenceException
			// while Parent is null, as on a fresh object or a clone not yet attached to a level.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}
		
		private LevelElement m_Parent;
		public LevelElement Parent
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
			get {
				return m_ElementName;
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// <para>Then name of the attribute/description</para>
		/// 
		/// </summary>
		public string Name
		{
			get { 
				return m_Name;
			}
			set { 
				m_Name = value;
				// Any assignment, even of the current or default value, marks the name as
				// explicitly set, so SaveTo will write it.
				m_IsNameDefault = false;
			}
		}
		/// <summary>
		/// <para>The description that will be used when generating the user interface or code.</para>
		/// 
		/// </summary>
		public string Description
		{
			get { return m_Description;
			}
			set { 
				m_Description = value;
				m_IsDescriptionDefault = false;
				
			}
		}
		/// <summary>
		/// <para>Indicates if the description will be built with the same visibility as the object. If this property is set to false is set to false, the description will be private or hidden depending on the section  where the description is placed.</para>
		/// 
		/// </summary>
		public bool Public
		{
			get { return m_Public;
			}
			set { 
				m_Public = value;
				// A bool is never null, so once this flag is cleared SaveTo always writes
				// "public", whether true or false.
				m_IsPublicDefault = false;
			}
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement doc = new DocumentationContentElement();
			this.m_Documentation.Add(doc);
			return doc;
		}
		#endregion
		#region Internal Path
		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion
		#region Load and Save
		#region LoadFrom
		/// <summary>
		/// <para>Loads the object from from the pattern instance.</para>
		/// 
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Sets the internal path as early as possible. This is needed especially
			// if an exception is thrown in this method so to meet the reasonable minimum:
			// the user should be able to navigate to the faulty object just from
			// the exception message using the "View Definition" tool in the KB tree.
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "DescriptionAttribute")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "DescriptionAttribute"));
			// Clears earlier state so repeated loads do not accumulate documentation content.
			Initialize();
			m_ElementName = element.Name;
			// at [descriptionAttribute] level
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			// The default flags come from the stored element, so a value left at its default is
			// not written back by SaveTo.
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_Public = element.Attributes.GetPropertyValue<bool>("public");
			m_IsPublicDefault = element.Attributes.IsPropertyDefault("public");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{

					case "documentation":
						// Each child of the documentation node becomes one content entry, in
						// stored order. Child names other than "documentation" are skipped without
						// error.
						foreach (PatternInstanceElement tmpElement in childElement.Children)
						{
							DocumentationContentElement tmpdocumentationContentElement = new DocumentationContentElement();
							tmpdocumentationContentElement.LoadFrom(tmpElement);
							this.Documentation.Add(tmpdocumentationContentElement);
						}
						break;
				}
			}
		}
		#endregion
		#region SaveTo
		/// <summary>
		/// <para>Saves the object to the pattern instance.</para>
		/// 
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "DescriptionAttribute")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "DescriptionAttribute"));
			// Clears the target element first, so anything not written below is dropped from
			// storage.
			element.Initialize();

			// Raised only while attributes are being written, and reset at the end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// at [descriptionAttribute] level
			SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);

			SaveAttribute(element, "description", this.m_Description, this.m_IsDescriptionDefault);

			SaveAttribute(element, "public", this.m_Public, this.m_IsPublicDefault);

			// The documentation node is created only when there is content. The loop below runs
			// only in that case, so the indexer lookup always finds the node.
			if (this.m_Documentation != null)
			{
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentation in this.Documentation)
				{
					PatternInstanceElement documentationElement = element.Children["documentation"].Children.AddNewElement("content");
					documentation.SaveTo(documentationElement);
				}
			}

			// Sets internal path
			this.InternalPath = element.InternalPath;

			// Resets the serializer indicator
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Default or null values are left unset on the element, so storage keeps only explicit
			// choices.
			if ((!isAttDefault) && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		/// <summary>
		/// <para>Creates a deep copy of the object.</para>
		/// 
		/// </summary>
		public DescriptionAttributeElement Clone()
		{
			// The clone has no Parent, ElementName or InternalPath. Copying through the setters
			// marks name, description and public as explicit, so a saved clone writes all three
			// even where the source held defaults.
			DescriptionAttributeElement clone = new DescriptionAttributeElement();
			clone.Name = this.Name;
			clone.Description = this.Description;
			clone.Public = this.Public;
			foreach (DocumentationContentElement itemDocumentation in this.m_Documentation)
			{
				clone.Documentation.Add(itemDocumentation.Clone());
			}
			return clone;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		#endregion
		#endregion

		#region GetElement
		internal object GetElement(List<string> path)
		{
			// The path list is consumed in place: each level removes its own segment before
			// passing the rest down, so the caller's list is emptied or shortened.
			if (path.Count == 0)
				return this;

			string childElementName;
			int childElementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			path.RemoveAt(0);
			switch (childElementName)
			{
				
				case "documentation":
					// A bare "documentation" segment resolves to the whole collection. Otherwise
					// the next segment must be "content" with a zero-based index. A path of
					// "documentation" then content at index 1 returns the second content entry.
					if (path.Count == 0)
						return m_Documentation;
					string subChildName;
					int subChildncesIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out subChildName, out subChildncesIndex);
					if (subChildName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + subChildName, this.GetType()));
					}
					path.RemoveAt(0);
					if (m_Documentation != null && subChildncesIndex >= 0 && subChildncesIndex < m_Documentation.Count)
					{
						return m_Documentation[subChildncesIndex].GetElement(path);
					}
					// An index outside 0..Count-1 yields null rather than an exception, while an
					// unknown child name throws below.
					return null;
				
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}
		#endregion
		public override string ToString()
		{
			// Formatted with the current culture, for display only.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, 
				"DescriptionAttribute ({0})", 
				Name);
		}
	}
}
