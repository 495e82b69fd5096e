/*
 * Holds the parameter list of a prompt element together with a documentation block, and maps them
 * to and from a PatternInstanceElement node of type "InOutParameters". LoadFrom clears the object
 * and rebuilds it from "inOutParameter" and "documentation" children. SaveTo writes the same
 * structure back in the order parameters then documentation. GetElement resolves a path of
 * segments to a nested child. The ItemAdded subscription made in Initialize keeps each parameter's
 * Parent set to this object, so a parameter's Instance resolves through this element up to its
 * PromptElement.
 */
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
	/// <para>Objects of this class hold inOutParameters properties.</para>
	/// 
	/// </summary>
	public class InOutParametersElement : IPXWorkWithInstanceElement
	{
		#region Private Fields
		/// <summary>
		/// Set from the node's name by LoadFrom and otherwise left at "&lt;Unknown&gt;", including
		/// on clones.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Order is kept as added, and it defines both the save order and the index used by
		/// GetElement.
		/// </summary>
		private BaseCollection<InOutParameterElement> m_InOutParameters;
		private DocumentationElement m_Documentation;
		#endregion
		#region Constructors
		/// <summary>
		/// <para>Objects of this class hold inOutParameters properties.</para>
		/// 
		/// </summary>
		public 	InOutParametersElement()
		{
			Initialize();
		}
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			// A new collection on each call drops earlier parameters, which is why LoadFrom calls
			// this before reading children.
			m_InOutParameters = new BaseCollection<InOutParameterElement>();
			// Subscribed again on every Initialize because the collection object is new each time.
			m_InOutParameters.ItemAdded += new EventHandler<CollectionItemEventArgs<InOutParameterElement>>(InOutParameters_ItemAdded);
			
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion
		#region Paret and Instance
		public PXWorkWithInstance Instance
		{
			// Relies on Parent having been set, which happens only when the owner assigns it
			// through the internal setter.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}
		
		private PromptElement m_Parent;
		public PromptElement Parent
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
		#region Propierties
		public IBaseCollection<InOutParameterElement> InOutParameters
		{
			get { 
				return m_InOutParameters;
			}
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		public InOutParameterElement AddInOutParameter()
		{
			InOutParameterElement inOutParameter = new InOutParameterElement();
			m_InOutParameters.Add(inOutParameter);
			return inOutParameter;
		}
		/// <summary>
		/// The name goes through the InOutParameterElement constructor's Name setter, which marks
		/// it non-default. SaveTo therefore writes a "name" attribute for it even when the value is
		/// empty.
		/// </summary>
		public InOutParameterElement AddInOutParameter(string name)
		{
			InOutParameterElement inOutParameter = new InOutParameterElement(name);
			this.m_InOutParameters.Add(inOutParameter);
			return inOutParameter;
		}

		/// <summary>
		/// Matches by exact, case-sensitive string equality on Name, using the collection's Find.
		/// </summary>
		public InOutParameterElement FindInOutParameter(string name)
		{
			return InOutParameters.Find(inOutParameterElement => inOutParameterElement.Name == name);
		}
		private void InOutParameters_ItemAdded(object sender, CollectionItemEventArgs<InOutParameterElement> e)
		{
			e.Data.Parent = this;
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
			if (element.Type != "InOutParameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "InOutParameters"));
			// Clears both lists and re-subscribes the handler before loading, so loaded parameters
			// get their Parent set through ItemAdded.
			Initialize();
			m_ElementName = element.Name;
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					
					// Each parameter node is loaded fully before it is added, so the ItemAdded
					// handler sees a populated element.
					case "inOutParameter":
						InOutParameterElement inOutParameter = new InOutParameterElement();
						inOutParameter.LoadFrom(childElement);
						m_InOutParameters.Add(inOutParameter);
						break;
					
					case "documentation":
						// Each child of the documentation node becomes one content entry, whatever
						// its name.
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
			if (element.Type != "InOutParameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "InOutParameters"));
			element.Initialize();
			// Each parameter gets its own new "inOutParameter" child in list order, so a later
			// LoadFrom restores the same order and indices.
			if (this.m_InOutParameters != null)
			{
				foreach (InOutParameterElement inOutParameter in this.InOutParameters)
				{
					PatternInstanceElement inOutParameterElement = element.Children.AddNewElement("inOutParameter");
					inOutParameter.SaveTo(inOutParameterElement);
				}
			}
			if (this.m_Documentation != null)
			{
				// The documentation child exists only when there is at least one content entry, so
				// the lookup by name in the loop below always finds it.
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
			if ((!isAttDefault) && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		/// <summary>
		/// <para>Creates a deep copy of the object.</para>
		/// 
		/// </summary>
		public InOutParametersElement Clone()
		{
			// Parameters are deep-copied through InOutParameterElement.Clone, which copies Name
			// and Type through their setters, so the copies mark both as non-default.
			InOutParametersElement clone = new InOutParametersElement();
			foreach (InOutParameterElement itemInOutParameter in m_InOutParameters)
			{
				clone.InOutParameters.Add(itemInOutParameter.Clone());
			}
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
		/// <summary>
		/// Consumes segments from the front of the shared list, so each level sees only what
		/// remains below it.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childElementName;
			int childElementIndex;
			// The first segment yields a child name and an index; it is removed before
			// dispatching, so the chosen child receives only the remaining segments.
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			path.RemoveAt(0);
			switch (childElementName)
			{
				
				case "inOutParameter":
					// An index outside 0..Count-1 returns null rather than throwing. With two
					// parameters, index 1 reaches the second and index 2 gives null.
					if (m_InOutParameters != null && childElementIndex >= 0 && childElementIndex < m_InOutParameters.Count)
					{
						return m_InOutParameters[childElementIndex].GetElement(path);
					}
					return null;
				
				case "documentation":
					if (path.Count == 0)
						return m_Documentation;
					string subChildName;
					int subChildncesIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out subChildName, out subChildncesIndex);
					// Under "documentation" the next segment must parse to the name "content"; its
					// index then picks the content entry.
					if (subChildName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + subChildName, this.GetType()));
					}
					path.RemoveAt(0);
					if (m_Documentation != null && subChildncesIndex >= 0 && subChildncesIndex < m_Documentation.Count)
					{
						return m_Documentation[subChildncesIndex].GetElement(path);
					}
					return null;
				
			}

			// Only names other than "inOutParameter" and "documentation" reach this throw.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}
		#endregion
		public override string ToString()
		{
			return "Parameters";
		}

	}
}
