/*
 * Holds a list of parameter elements plus a documentation block, and maps them to and from a
 * PatternInstanceElement node of type "CalledCallerParameters". LoadFrom rebuilds both lists from
 * the node's children. SaveTo writes them back as "parameter" children and a "documentation" child
 * holding "content" entries. GetElement walks a path of segments down to a nested child. The
 * ItemAdded handler keeps each parameter's Parent pointing at this object, which is what lets
 * Instance walk up the parent chain.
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
	/// <para>Objects of this class hold calledCallerParameters properties.</para>
	/// 
	/// </summary>
	public class CalledCallerParametersElement : IPXWorkWithInstanceElement
	{
		#region Private Fields
		/// <summary>
		/// Starts as "&lt;Unknown&gt;" and is replaced only by LoadFrom with the node's name; Clone
		/// and the constructor leave it at "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Every item added here, whether through Add, AddCalledCallerParameter, LoadFrom or Clone,
		/// passes through Parameters_ItemAdded and gets this object as its Parent.
		/// </summary>
		private BaseCollection<CalledCallerParameterElement> m_Parameters;
		private DocumentationElement m_Documentation;
		#endregion
		#region Constructors
		/// <summary>
		/// <para>Objects of this class hold calledCallerParameters properties.</para>
		/// 
		/// </summary>
		public 	CalledCallerParametersElement()
		{
			Initialize();
		}
		/// <summary>
		/// Replaces both collections with new, empty ones, so calling it drops any parameters and
		/// documentation held before.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Parameters = new BaseCollection<CalledCallerParameterElement>();
			// The handler is attached to each new collection, because Initialize builds a fresh
			// collection on every call and a handler on the old one would no longer fire.
			m_Parameters.ItemAdded += new EventHandler<CollectionItemEventArgs<CalledCallerParameterElement>>(Parameters_ItemAdded);
			
			m_Documentation = new DocumentationElement();
			// Documentation gets this object as its parent so it can reach Instance through the
			// same parent chain.
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion
		#region Paret and Instance
		/// <summary>
		/// Casts Parent to the interface and asks it for Instance, so this works only once the
		/// element is attached to a SectionElement that can itself reach an instance.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}
		
		private SectionElement m_Parent;
		public SectionElement Parent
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
		public IBaseCollection<CalledCallerParameterElement> Parameters
		{
			get { 
				return m_Parameters;
			}
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		/// <summary>
		/// The new parameter gets this object as its Parent through the ItemAdded handler, and it
		/// is appended at the end, so its index in GetElement paths is Count - 1.
		/// </summary>
		public CalledCallerParameterElement AddCalledCallerParameter()
		{
			CalledCallerParameterElement calledCallerParameter = new CalledCallerParameterElement();
			m_Parameters.Add(calledCallerParameter);
			return calledCallerParameter;
		}
		private void Parameters_ItemAdded(object sender, CollectionItemEventArgs<CalledCallerParameterElement> e)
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
			if (element.Type != "CalledCallerParameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "CalledCallerParameters"));
			// Re-initializing here means a load replaces all current content rather than adding to
			// it.
			Initialize();
			m_ElementName = element.Name;
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Child nodes with any other name are skipped silently.
				switch (childElement.Name)
				{
					
					case "parameter":
						CalledCallerParameterElement parameter = new CalledCallerParameterElement();
						parameter.LoadFrom(childElement);
						m_Parameters.Add(parameter);
						break;
					
					case "documentation":
						// Each child of the documentation node is loaded as one content entry,
						// whatever that child is named.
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
			if (element.Type != "CalledCallerParameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "CalledCallerParameters"));
			element.Initialize();
			if (this.m_Parameters != null)
			{
				foreach (CalledCallerParameterElement parameter in this.Parameters)
				{
					PatternInstanceElement parameterElement = element.Children.AddNewElement("parameter");
					parameter.SaveTo(parameterElement);
				}
			}
			if (this.m_Documentation != null)
			{
				// The "documentation" child is created only when there is content, so an empty
				// block leaves no trace in the saved node.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentation in this.Documentation)
				{
					// This lookup by name finds the child created just above; the loop runs only
					// when Count > 0, which is exactly when that child was added.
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
		public CalledCallerParametersElement Clone()
		{
			// The copy starts with "<Unknown>" as its element name and no InternalPath; only the
			// parameters and documentation contents are copied, each through its own Clone.
			CalledCallerParametersElement clone = new CalledCallerParametersElement();
			foreach (CalledCallerParameterElement itemCalledCallerParameter in m_Parameters)
			{
				clone.Parameters.Add(itemCalledCallerParameter.Clone());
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
		/// Removes segments from the front of the list as it descends, so the caller's list is
		/// changed. An empty path means this object itself.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childElementName;
			int childElementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			path.RemoveAt(0);
			switch (childElementName)
			{
				
				case "parameter":
					// For example, with three parameters, a segment parsed as "parameter" with
					// index 2 hands the rest of the path to the third parameter. With index 3 or
					// -1 it returns null instead of throwing.
					if (m_Parameters != null && childElementIndex >= 0 && childElementIndex < m_Parameters.Count)
					{
						return m_Parameters[childElementIndex].GetElement(path);
					}
					return null;
				
				case "documentation":
					// "documentation" alone resolves to the whole block. Any further segment must
					// parse to the name "content", or a PatternInstanceException is thrown.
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
					return null;
				
			}

			// Reached only for a segment name other than "parameter" or "documentation".
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}
		#endregion
		public override string ToString()
		{
			// A fixed label, whatever the parameters are.
			return "Parameters";
		}

	}
}
