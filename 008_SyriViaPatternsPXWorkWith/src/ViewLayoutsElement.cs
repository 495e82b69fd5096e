using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Holds the list of view layouts of a view together with their documentation; it carries no
	/// attributes of its own.
	/// </summary>
	public class ViewLayoutsElement : IPXWorkWithInstanceElement
	{
		protected string					m_ElementName;
		private BaseCollection<ViewLayoutElement> m_Layouts;
		private DocumentationElement		m_Documentation;
		private ViewElement					m_Parent;

		private string						m_InternalPath;

		/// <summary>
		/// Creates a new ViewLayoutsElement, with its default values.
		/// This constructor, while returning a valid element, does not 
		/// set the values according to a previously generated instance.
		/// </summary>
		/// <seealso cref="LoadFrom"/>
		public ViewLayoutsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes this object with its default values.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			// Layouts
			m_Layouts = new BaseCollection<ViewLayoutElement>();	
			// Every layout added to this collection gets this object as its parent, whether it
			// comes from AddViewLayout, LoadFrom or Clone. A collection assigned without this
			// handler would leave its layouts with no parent.
			m_Layouts.ItemAdded += Layouts_ItemAdded;
			// Documentation
			m_Documentation = new DocumentationElement();	
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region Properties

		/// <summary>
		/// Resolves through the parent chain, so it needs Parent to be set first.
		/// </summary>
		public PXWorkWithInstance Instance { get { return Parent.Instance; } }
		public ViewElement Parent
		{
			get { return m_Parent;}
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public IBaseCollection<ViewLayoutElement> Layouts
		{
			get { return m_Layouts; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		#endregion

		#region Methods

		public ViewLayoutElement AddViewLayout()
		{
			ViewLayoutElement FromViewLayoutsElement = new ViewLayoutElement();
			m_Layouts.Add( FromViewLayoutsElement );

			return FromViewLayoutsElement;
		}

		private void Layouts_ItemAdded(object sender, CollectionItemEventArgs<ViewLayoutElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement FromViewLayoutsElement = new DocumentationContentElement();
			m_Documentation.Add( FromViewLayoutsElement );

			return FromViewLayoutsElement;
		}

		#endregion

		#region UI Only Properties

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Loading & Saving

		/// <summary>
		/// Loads this object from a previously generated instance, 
		/// coming from a PatternInstanceElement object.
		/// </summary>
		/// <param name="element">The pattern instance element to load from.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when the parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">Thrown when the parameter is not of the correct type. See remarks.</exception>
		/// <remarks>This object can only be loaded from an element of type ViewLayouts.</remarks>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewLayouts")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName, "ViewLayouts"));
			}

			// Resets to fresh, empty collections before reading children, so loading twice does
			// not append to the earlier contents. Child names other than "layout" and
			// "documentation" are skipped.
			this.Initialize();

			m_ElementName = element.Name;
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "layout":
					{
						ViewLayoutElement tempViewLayout = new ViewLayoutElement();
						tempViewLayout.LoadFrom(child);
						this.Layouts.Add(tempViewLayout);
					}
					break;

					case "documentation":
					{
						foreach (PatternInstanceElement child0 in child.Children)
						{
							DocumentationContentElement tempDocumentationContent = new DocumentationContentElement();
							tempDocumentationContent.LoadFrom(child0);
							this.Documentation.Add(tempDocumentationContent);
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Saves this object into an instance, to a PatternInstanceElement.
		/// </summary>
		/// <param name="element">The destination pattern instance element to save to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when the parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">Thrown when the parameter is not of the correct type. See remarks.</exception>
		/// <remarks>This object can only save to an element of type ViewLayouts.</remarks>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewLayouts")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					GetType().FullName, "ViewLayouts"));
			}

			element.Initialize();

			// Layouts
			if (this.m_Layouts != null)
			{
				foreach (ViewLayoutElement child in this.Layouts)
				{
					// Each layout is written under its own "layout" child, in list order. LoadFrom
					// reads them back in that order, and GetElement indexes them by it.
					PatternInstanceElement childElement = element.Children.AddNewElement("layout");
					child.SaveTo(childElement);
				}
			}

			// Documentation
			if (this.m_Documentation != null)
			{
				// The documentation wrapper is created only when there is content. The loop below
				// looks it up by name and runs only when it exists, so the check and the loop must
				// stay together; with no content nothing is written.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement child0 in this.Documentation)
				{
					PatternInstanceElement childElement0 = element.Children["documentation"].Children.AddNewElement("content");
					child0.SaveTo(childElement0);
				}
			}


			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Clones the current ViewLayoutsElement instance. The new instance will have 
		/// the same values than this instance.
		/// </summary>
		/// <returns>A new instance of a ViewLayoutsElement.</returns>
		public ViewLayoutsElement Clone()
		{
			ViewLayoutsElement Clone = new ViewLayoutsElement();

			foreach (ViewLayoutElement layout in this.Layouts)
			{
				Clone.Layouts.Add( layout.Clone() );
			}
			foreach (DocumentationContentElement documentation in this.Documentation)
			{
				Clone.Documentation.Add(documentation.Clone());
			}

			return Clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region Runtime

		/// <summary>
		/// Looks for the element in the specified path in this object's children recursively.
		/// </summary>
		/// <param name="path">The path to look for.</param>
		/// <returns>An object if found, null otherwise.</returns>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">Thrown when the path is invalid.</exception>
		internal object GetElement(List<string> path)
		{
			// Consumes the path in place: each level removes its head segment before handing the
			// rest to the child, so the caller's list ends up shortened. An empty path means this
			// element.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string elementName;
				int elementIndex;
				// The segment is split into a name and an index. A name not handled below throws;
				// an index out of range returns null.
				PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
				path.RemoveAt(0);
				switch (elementName)
				{
					case "layout":
					{
						// Layouts
						if ((this.Layouts != null) && (elementIndex >= 0) && (elementIndex < this.Layouts.Count))
						{
							return this.Layouts[elementIndex].GetElement(path);
						}
					}
					return null;

					case "documentation":
					{
						// "documentation" alone yields the collection itself. A further segment
						// must be named "content", and its index picks the item.
						if (path.Count == 0)
						{
							// documentation
							return this.Documentation;
						}
						else
						{
							string elementName0;
							int elementIndex0;
							PXWorkWithInstance.ParseChildPath(path[0], out elementName0, out elementIndex0);
							if (elementName0 != "content")
							{
								throw new PatternInstanceException(string.Format(
									"Child '{0}' not found in '{1}'.", elementName + "/" + elementName0, GetType()));
							}
							path.RemoveAt(0);
							if ((this.Documentation != null) && (elementIndex0 >= 0) && (elementIndex0 < this.Documentation.Count))
							{
								return this.Documentation[elementIndex0].GetElement(path);
							}
						}
					}
					return null;
				}

				throw new PatternInstanceException(string.Format(
					"Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
		}

		#endregion

		#region Getters and Setters

		public override string ToString()
		{
			return "Layouts";
		}

		#endregion
	}
}
