/*
 * Holds one help paragraph of a parameter request instance: an ordered list of HelpContentElement
 * items and a DocumentationElement of DocumentationContentElement entries. It moves them to and
 * from a PatternInstanceElement node of type "HelpParagraph". LoadFrom rebuilds the object from
 * the node's "content" and "documentation" children, SaveTo writes the same shape back, and Clone
 * copies both lists item by item. Content items learn their owner through the collection's
 * ItemAdded handler, which lets Instance climb the Parent chain to the owning
 * PXParameterRequestInstance. GetElement walks a list of path segments down into this structure.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Architecture.BL.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	[Artech.Architecture.BL.Framework.ReferencedType]
	public class HelpParagraphElement: IPXParameterRequestInstanceElement
	{
		#region Members protected

			/// <summary>
			/// Name of the tree node this paragraph was loaded from; it stays "&lt;Unknown&gt;"
			/// until LoadFrom runs.
			/// </summary>
			protected string m_ElementName;


		#endregion  // Members protected

	#region Members private

		/// <summary>
		/// Ordered help contents; every item added here gets this paragraph as its Parent through
		/// Contents_ItemAdded, whether it comes from AddHelpContent, LoadFrom or Clone.
		/// </summary>
		private BaseCollection<HelpContentElement> m_Contents;
		
		private DocumentationElement m_Documentation;
				

	#endregion  // Members private

	#region Members internal

		private HelpElement m_Parent;
		private string m_InternalPath;

	#endregion  // Members internal

	#region Constructors

		public HelpParagraphElement()
		{
			Initialize();
		}

	#endregion  // Constructors

	#region Public methods

		/// <summary>
		/// Resets to an empty paragraph. New collections replace the old ones, so a LoadFrom that
		/// calls this discards anything held before, and the ItemAdded handler has to be attached
		/// again to each fresh collection.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Contents = new BaseCollection<HelpContentElement>();
			m_Contents.ItemAdded += new EventHandler<CollectionItemEventArgs<HelpContentElement>>(Contents_ItemAdded);
			
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
					
			
		}

	#endregion  // Public methods

	#region Properties internal

		/// <summary>
		/// Resolves the owning instance by asking the Parent chain, so Parent must be set before
		/// this is read.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public HelpElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}


	#endregion  // Properties internal

	#region Properties public


		public IBaseCollection<HelpContentElement> Contents
		{
			get { return m_Contents; }
		}
	
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
				

	#endregion  // Properties public

		/// <summary>
		/// Adds an empty content item; the ItemAdded handler sets its Parent before it is returned.
		/// </summary>
		public HelpContentElement AddHelpContent()
		{	
			HelpContentElement element = new HelpContentElement();
			m_Contents.Add(element);
			return element;
		}

		void Contents_ItemAdded(object sender, CollectionItemEventArgs<HelpContentElement> e)
		{
			e.Data.Parent = this;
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
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this paragraph from a "HelpParagraph" node. Any other node type throws,
		/// Initialize clears earlier state, and child names other than "content" and
		/// "documentation" are skipped.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "HelpParagraph")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "HelpParagraph"));
			}

			this.Initialize();
			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
	    	    	{

					case "content":
						HelpContentElement elementContent = new HelpContentElement();
						elementContent.LoadFrom(child);
						this.Contents.Add(elementContent);

						break;

					case "documentation":
						// Each grandchild under the documentation node becomes one documentation
						// entry, in document order.
						foreach (PatternInstanceElement grandChild in child.Children)
							{
								DocumentationContentElement documentationContent = new DocumentationContentElement();
								documentationContent.LoadFrom(grandChild);
								this.Documentation.Add(documentationContent);
							}
							break;

	    	    		}
			}
		}

		/// <summary>
		/// Clears the target "HelpParagraph" node with Initialize, then writes one "content" child
		/// per help content, followed by a "documentation" child that holds a "content" node per
		/// documentation entry.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "HelpParagraph")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "HelpParagraph"));
			}

			element.Initialize();

			if (m_Contents != null)
			{
				foreach (HelpContentElement content in Contents)
				{
					PatternInstanceElement childXML = element.Children.AddNewElement("content");
					content.SaveTo(childXML);

				}

			}

			if (m_Documentation != null)
			{
				// The documentation node is created only when there is at least one entry. The
				// loop below looks it up by name and runs only in that case, so it always finds
				// it. An empty documentation list leaves no node at all.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in Documentation)
				{
					PatternInstanceElement childXML = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(childXML);

				}
			}
						
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Builds a new paragraph and adds clones of every content and documentation entry; the
		/// content clones get the new paragraph as Parent through ItemAdded. The element name and
		/// InternalPath are not copied.
		/// </summary>
		public HelpParagraphElement Clone()
		{
			HelpParagraphElement clonedElement = new HelpParagraphElement();
		
			foreach (HelpContentElement content in Contents)
			{
				clonedElement.Contents.Add(content.Clone());
			}

			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				clonedElement.Documentation.Add(documentationContent.Clone());
			}


			return clonedElement;
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes path segments from the front of the caller's list, which changes that list.
		/// With no segments left it returns this paragraph; otherwise ParseChildPath splits the
		/// first segment into a child type and an index. Example: a "content" segment with index 1
		/// over three contents hands the remaining path to Contents[1]; index 3 or a negative index
		/// gives null, and an unknown type throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string type;
			int index;
			PXParameterRequestInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);

			switch(type)
			{
			
				case "content":
					if (this.Contents != null && index >= 0 && index < this.Contents.Count)
					{
						return this.Contents[index].GetElement(path);
					}
					return null;
			
				case "documentation":
					// A path that stops at "documentation" returns the documentation list itself.
					// A deeper path must name a "content" entry by index: an out-of-range index
					// gives null, and any other type throws.
					if (path.Count == 0)
						return this.Documentation;

					string grandChildType;
					int grandChildIndex;

					PXParameterRequestInstance.ParseChildPath(path[0], out grandChildType, out grandChildIndex);

					if (grandChildType != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type + '/' + grandChildType, this.GetType()));
				
					path.RemoveAt(0);

					if (this.Documentation != null && grandChildIndex >= 0 && grandChildIndex < this.Documentation.Count)
					{
						return this.Documentation[grandChildIndex].GetElement(path);
					}

					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, this.GetType()));
		}
		

		/// <summary>
		/// Returns a constant label that does not depend on the contents.
		/// </summary>
		public override string ToString()
		{
			return "HelpParagraph";
		}

	}
}
