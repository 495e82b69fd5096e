/*
 * Holds the variable list of a PXParameterRequest level, together with its documentation, and
 * converts it to and from a PatternInstanceElement of type "Variables". Variables live in a
 * BaseCollection whose ItemAdded handler sets this object as the Parent of each added
 * VariableElement. AddVariable, LoadFrom, Clone and callers using the Variables property all add
 * to that same collection. LoadFrom and SaveTo keep the variable children in order, Clone copies
 * them through their own Clone, and GetElement resolves a path to a variable or a documentation
 * entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Artech.Common.Collections;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	[TypeDescriptionProvider(typeof(Genexus.GxTypeDescriptionProvider))]
	public class VariablesElement : IPXParameterRequestInstanceElement
	{
        #region Fields

        // PatternInstanceElement data
		protected string m_ElementName;

		// VariablesElement data
		private BaseCollection<VariableElement> m_Variables;
		private DocumentationElement m_Documentation;

		// Children data
		private LevelElement m_Parent;
        private string m_InternalPath;
        #endregion

        #region Constructors

        public VariablesElement()
        {
            Initialize();
        }

        #endregion

		/// <summary>
		/// Replaces the collection and documentation with new empty ones and subscribes the handler
		/// on the new collection. Parent and InternalPath are untouched. Any reference obtained
		/// earlier from Variables keeps pointing at the discarded list.
		/// </summary>
		public void Initialize()
		{
			// Initialize PatternInstanceElement data
			m_ElementName = "<Unknown>";

			// Initialize VariablesElement data
			m_Variables = new BaseCollection<VariableElement>();
			m_Variables.ItemAdded += Variables_ItemAdded;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

        #region Properties

        public PXParameterRequestInstance Instance
		{
			// Reads Instance through the interface view of Parent, so Parent must be set first.
			get { return ((IPXParameterRequestInstanceElement)Parent).Instance; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
            internal set { m_Parent = value; }
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		///////////////////////////////////////////////////////////////////
		// Property: Variables
		///////////////////////////////////////////////////////////////////
		public IBaseCollection<VariableElement> Variables
		{
			get { return m_Variables; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Both overloads return the object they add to the list, after Variables_ItemAdded has set
		/// this element as its Parent.
		/// </summary>
		public VariableElement AddVariable()
		{
			VariableElement element = new VariableElement();
			m_Variables.Add(element);
			return element;
		}

		public VariableElement AddVariable(string name)
		{
			VariableElement element = new VariableElement(name);
			m_Variables.Add(element);
			return element;
		}

		public VariableElement FindVariable(string name)
		{
			// Matches names with the string == operator, so the comparison is exact and
			// case-sensitive. A null name matches a variable whose Name is null.
			return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}
        
        // This property is set and returned by the methods LoadFrom and SaveTo
        // and it's global for the whole document
		public string InternalPath
		{
			get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
		}

        #endregion

        #region LoadFrom and SaveTo methods

        /// <summary>
        /// Copies InternalPath, checks the type, then calls Initialize, so earlier variables and
        /// documentation are discarded before the stored children are read.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }

			// Get the path from the Pattern Instance
			InternalPath = element.InternalPath;

			if (element.Type != "Variables")
			{ throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Variables")); }

			Initialize();
			m_ElementName = element.Name;

			// Variable children are appended in stored order, so their list indices follow the
			// stored element. Children with names other than variable or documentation are
			// ignored.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "variable":
					{
						VariableElement variable = new VariableElement();
						variable.LoadFrom(child);
						this.Variables.Add(variable);
						break;
					}
					case "documentation":
					{
						foreach (PatternInstanceElement grandchild in child.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(grandchild);
							Documentation.Add(documentationContent);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the target, then writes one variable child per list entry in list order, so
		/// GetElement indices line up again after a save and load. No attributes are written for
		/// this element itself.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Variables")
			{ throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Variables")); }

			element.Initialize();
			if (m_Variables != null)
			{
				foreach (VariableElement variable in this.Variables)
				{
					PatternInstanceElement variableElement = element.Children.AddNewElement("variable");
					variable.SaveTo(variableElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is added only when there is content, before the loop that
				// looks it up by name.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					PatternInstanceElement grandchild = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(grandchild);
				}
			}

			// Save the curren path in to the Pattern Instance for later use
			InternalPath =  element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Public methods
		///////////////////////////////////////////////////////////////////
		public VariablesElement Clone()
		{
			// Copies are added through Variables, so the handler makes the new container their
			// Parent. ElementName, Parent and InternalPath are not copied.
			VariablesElement clone = new VariablesElement();
			foreach (VariableElement variable in this.Variables)
			{
				clone.Variables.Add(variable.Clone());
			}
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				clone.Documentation.Add(documentationContent.Clone());
			}
			return clone;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		/// <summary>
		/// Consumes leading path entries in the same way as the other elements. For a variable
		/// segment the parsed index selects the entry: with three variables, index 2 reaches
		/// Variables[2] and index 3 returns null. An unknown segment type throws
		/// PatternInstanceException.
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
			switch (type)
			{
				case "variable":
				{
					if (this.Variables != null && index >= 0 && index < this.Variables.Count)
					{
						return this.Variables[index].GetElement(path);
					}
					break;
				}
				case "documentation":
				{
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					string documentationType;
					int documentationIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out documentationType, out documentationIndex);
					if (documentationType != "content")
					{ throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", type + "/" + documentationType, this.GetType())); }
					path.RemoveAt(0);
					if (this.Documentation != null && documentationIndex >= 0 && documentationIndex < this.Documentation.Count)
					{
						return this.Documentation[documentationIndex].GetElement(path);
					}
					break;
				}
				default:
				{ throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", type, this.GetType())); }
			}
			return null;
		}

        public override string ToString()
        {
            // Returns a fixed label regardless of content.
            return "Variables";
        }
	}
}
