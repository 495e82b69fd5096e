using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Common.Diagnostics;
using Artech.Package;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Element that represents a group of variables.
	/// </summary>
	[PXComposerInstanceElement("Variables",
		typeof(PackageResourcesCompiler),
		"PXComposerDefinition/PXComposerDefinitionBase/PXResources/PXComposerInstanceElementVariantsSchema/VariablesElementSchema/variables",
		typeof(Artech.Resources.Resources))]
	public class VariablesElement : IPXComposerInstanceElement
	{
		// -------------------- Constructor and fields --------------------

		/// <summary>
		/// Constructor.
		/// </summary>
		public VariablesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes this element's attributes
		/// (default values and serialization status).
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Variables = new BaseCollection<VariableElement>();
			// The handler is subscribed on each fresh collection, so every variable added
			// afterwards gets this element as its parent. That covers AddVariable, LoadFrom, Clone
			// and direct adds through Variables.
			m_Variables.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(Variables_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		// -------------------- Element access properties ----------

		/// <summary>
		/// Gets the parent PXComposerInstance.
		/// </summary>
		public PXComposerInstance Instance
		{
			// The cast and access fail when this element is not attached to a level.
			get { return ((IPXComposerInstanceElement)Parent).Instance; }
		}

		/// <summary>
		/// Gets/sets the parent element of this element.
		/// </summary>
		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Gets the parent element of this element, as an IPXComposerInstanceElement.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Gets this element's name.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Gets the list of variable elements.
		/// </summary>
		public IBaseCollection<VariableElement> Variables
		{
			get { return m_Variables; }
		}

		/// <summary>
		/// Gets the documentation element.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		// -------------------- Element processing methods ----------

		/// <summary>
		/// Adds a new variable to the variables element.
		/// </summary>
		public VariableElement AddVariable()
		{
			VariableElement variable = new VariableElement();
			m_Variables.Add(variable);
			return variable;
		}

		/// <summary>
		/// Adds a new variable to the variables element.
		/// </summary>
		/// <param name="name">The new variable name.</param>
		public VariableElement AddVariable(string name)
		{
			VariableElement variable = new VariableElement(name);
			m_Variables.Add(variable);
			return variable;
		}

		/// <summary>
		/// Searches the variables collection, returns the variable wish matches the specified name.
		/// </summary>
		/// <param name="name">The name to match against.</param>
		/// <returns>The VariableElement.</returns>
		public VariableElement FindVariable(string name)
		{
			return Variables.Find(delegate(VariableElement variableElement)
			{
				// Plain string equality, so the match is ordinal and case-sensitive.
				return variableElement.Name == name;
			});
		}

		/// <summary>
		/// Event: An item was added to the 'Variables' collection.
		/// </summary>
		void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Adds a new documentation content.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newContent = new DocumentationContentElement();
			m_Documentation.Add(newContent);
			return newContent;
		}

		/// <summary>
		/// Gets/sets the internal path of the element.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		// -------------------- Serialization methods ---------------
		
		/// <summary>
		/// Loads this element from the specified PXComposer instance element.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
					throw new ArgumentNullException("element");
			// Only nodes of type "Variables" are accepted. Children named anything other than
			// "variable" or "documentation" are skipped.
			if (element.Type != "Variables")
					throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Variables"));

			this.InternalPath = element.InternalPath;

			// This runs after InternalPath is copied, because Initialize leaves that field alone.
			// It replaces the variable and documentation collections, so loading into an existing
			// element drops earlier children instead of appending to them.
			Initialize();

			m_ElementName = element.Name;
			
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "variable":
					{
						VariableElement newElement = new VariableElement();
						newElement.LoadFrom(childElement);
						this.Variables.Add(newElement);
						break;
					}
					case "documentation":
					{
						foreach (PatternInstanceElement childChildElement in childElement.Children)
						{
							DocumentationContentElement newChildElement = new DocumentationContentElement();
							newChildElement.LoadFrom(childChildElement);
							this.Documentation.Add(newChildElement);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Saves this item to the specified PatternInstanceElement.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Variables")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Variables"));
			
			element.Initialize();

			if (m_Variables != null)
			{
				foreach (VariableElement childItem in Variables)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("variable");
					childItem.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is added only when there is content. The lookup by name
				// in the loop below runs only in that case, so it always finds the node just
				// added.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement childItem in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					childItem.SaveTo(childElement);
				}
			}

			#region Manage internal path (save)

			// The path is taken after the children are written, so this element tracks the node it
			// was last saved to.
			this.InternalPath = element.InternalPath;

			#endregion

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Saves an attribute to the model element if it's not the default value for the attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		// -------------------- Clone method ------------------------

		/// <summary>
		/// Creates a new VariablesElement, identical to this element, but which
		/// does not belong to any PXComposerInstance.
		/// </summary>
		public VariablesElement Clone()
		{
			// The copy has no parent and keeps the default element name. Each variable and
			// documentation entry is cloned, so edits to the copy do not reach this element's
			// children.
			VariablesElement newElement = new VariablesElement();
			
			foreach (VariableElement variable in Variables)
			{
				newElement.Variables.Add(variable.Clone());
			}
			
			foreach (DocumentationContentElement content in Documentation)
            {
				newElement.Documentation.Add(content.Clone());
            }

			return newElement;
		}

		/// <summary>
		/// Creates a new VariablesElement, identical to this element, but which
		/// does not belong to any PXComposerInstance.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		// -------------------- ViewModel integration --------------------

		internal object GetElement(List<string> path)
		{
			// This consumes the path: each level removes the segment it handles, so the caller's
			// list is changed. An empty path resolves to this element.
			if (path.Count == 0)
				return this;

			string type;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);
			switch (type)
			{
				case "variable":
					// An index outside the collection yields null rather than an error. Only an
					// unknown child type throws.
					if (Variables != null && index >= 0 && index < Variables.Count)
						return Variables[index].GetElement(path);
					break;

				case "documentation":
					// "documentation" alone resolves to the whole collection. A further segment
					// must be of type "content" and picks one entry by index.
					if (path.Count == 0)
						return Documentation;
					string subtype;
					int subindex;
					PXComposerInstance.ParseChildPath(path[0], out subtype, out subindex);
					if (subtype != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type + "/" + subtype, this.GetType()));
					path.RemoveAt(0);
					if (Documentation != null && subindex >= 0 && subindex < Documentation.Count)
						return Documentation[subindex].GetElement(path);
					break;

				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, this.GetType()));
			}
			return null;
		}

		// -------------------- Other methods --------------------

		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		public override string ToString()
		{
			// Returns the fixed type name, not ElementName.
			return "Variables";
		}

		// ------------------------ Private Fields ------------------------

		protected string m_ElementName;

		private BaseCollection<VariableElement> m_Variables = null;
		private DocumentationElement m_Documentation = null;
		private LevelElement m_Parent = null;
		private string m_InternalPath = null;
	}
}
