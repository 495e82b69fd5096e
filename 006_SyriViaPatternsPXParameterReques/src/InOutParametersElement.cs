/*
 * Groups the in/out parameters of a level: an ordered InOutParameterElement collection and a
 * documentation list. These are stored in a PatternInstanceElement node of type "InOutParameters"
 * with one "parameter" child per parameter and an optional "documentation" child. Parameters added
 * through the collection get this object as Parent via Parameters_ItemAdded, whether they come
 * from the Add helpers, LoadFrom or Clone. Through that Parent link, and this group's own
 * LevelElement parent, each parameter reaches the owning PXParameterRequestInstance. LoadFrom and
 * SaveTo delegate each parameter to its own LoadFrom and SaveTo, and GetElement forwards the rest
 * of a path to the selected parameter.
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
	public class InOutParametersElement: IPXParameterRequestInstanceElement
	{
		#region Members protected

			protected string m_ElementName;


		#endregion  // Members protected

	#region Members private

		/// <summary>
		/// Parameters in document order. SaveTo keeps this order, and it is the index space that
		/// GetElement uses.
		/// </summary>
		private BaseCollection<InOutParameterElement> m_Parameters;
		
		private DocumentationElement m_Documentation;
				

	#endregion  // Members private

	#region Members internal

		private LevelElement m_Parent;
		private string m_InternalPath;

	#endregion  // Members internal

	#region Constructors

		public InOutParametersElement()
		{
			Initialize();
		}

	#endregion  // Constructors

	#region Public methods

		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Parameters = new BaseCollection<InOutParameterElement>();
			// Initialize replaces the collection object, so the handler must be attached again
			// each time. Without it, loaded or added parameters would have no Parent and their
			// Instance property could not resolve.
			m_Parameters.ItemAdded += new EventHandler<CollectionItemEventArgs<InOutParameterElement>>(Parameters_ItemAdded);
			
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
					
			
		}

	#endregion  // Public methods

	#region Properties internal

		/// <summary>
		/// Reaches the request instance through the LevelElement parent, so Parent must be set
		/// first.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public LevelElement Parent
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


		public IBaseCollection<InOutParameterElement> Parameters
		{
			get { return m_Parameters; }
		}
	
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
				

	#endregion  // Properties public

		public InOutParameterElement AddInOutParameter()
		{	
			InOutParameterElement element = new InOutParameterElement();
			m_Parameters.Add(element);
			return element;
		}
		/// <summary>
		/// The name goes through the parameter's Name setter, so it is saved as an explicit
		/// attribute.
		/// </summary>
		public InOutParameterElement AddInOutParameter(string name)
		{
			InOutParameterElement element = new InOutParameterElement(name);
			m_Parameters.Add(element);
			return element;
		}

		/// <summary>
		/// Compares names with string ==, which is an ordinal, case-sensitive match.
		/// </summary>
		public InOutParameterElement FindInOutParameter(string name)
		{
			return (this.Parameters.Find(delegate(InOutParameterElement inOutParameterElement) { return inOutParameterElement.Name == name; }));
		}
		
		/// <summary>
		/// Runs for every item added to Parameters and ties that item to this group.
		/// </summary>
		void Parameters_ItemAdded(object sender, CollectionItemEventArgs<InOutParameterElement> e)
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
		/// Rebuilds the group from an "InOutParameters" node; Initialize drops earlier parameters.
		/// Each "parameter" child is loaded into a new element before it is added, so its Parent is
		/// set after its attributes are read. Other child names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "InOutParameters")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "InOutParameters"));
			}

			this.Initialize();
			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
	    	    	{

					case "parameter":
						InOutParameterElement elementParameter = new InOutParameterElement();
						elementParameter.LoadFrom(child);
						this.Parameters.Add(elementParameter);

						break;

					case "documentation":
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
		/// Clears the target node and writes children in a set order, all parameters first and
		/// documentation last. LoadFrom accepts them in any order because it switches on each
		/// child's name.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "InOutParameters")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "InOutParameters"));
			}

			element.Initialize();

			if (m_Parameters != null)
			{
				foreach (InOutParameterElement inOutParameter in Parameters)
				{
					// InOutParameterElement.SaveTo requires the created node's Type to be
					// "InOutParameter" and throws otherwise.
					PatternInstanceElement childXML = element.Children.AddNewElement("parameter");
					inOutParameter.SaveTo(childXML);

				}

			}

			if (m_Documentation != null)
			{
				// The documentation node is created only when there is an entry; the loop below
				// runs only then, so its lookup by name always finds the node.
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
		/// Deep-copies every parameter through its own Clone, and every documentation entry. The
		/// parameter copies get the new group as Parent through ItemAdded.
		/// </summary>
		public InOutParametersElement Clone()
		{
			InOutParametersElement clonedElement = new InOutParametersElement();
		
			foreach (InOutParameterElement inOutParameter in Parameters)
			{
				clonedElement.Parameters.Add(inOutParameter.Clone());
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
		/// Example: with three parameters, a first segment parsed as type "parameter" with index 2
		/// passes the remaining segments to Parameters[2].GetElement; index 3 or -1 returns null.
		/// Segments are removed from the caller's list as they are read, and an unknown type
		/// throws.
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
			
				case "parameter":
					if (this.Parameters != null && index >= 0 && index < this.Parameters.Count)
					{
						return this.Parameters[index].GetElement(path);
					}
					return null;
			
				case "documentation":
					// A path that stops at "documentation" returns the list itself. A deeper path
					// must name a "content" entry: an out-of-range index gives null, and another
					// type throws.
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
		/// Constant display label for the group, independent of its parameters.
		/// </summary>
		public override string ToString()
		{
			return "Parameters";
		}

	}
}
