/*
 * Holds the view-tab columns and their documentation for one pattern instance element, and moves
 * them to and from a PatternInstanceElement tree. LoadFrom rebuilds the state from a
 * "ViewTabColumns" element. SaveTo writes it back as "column" children and "documentation/content"
 * children. Clone produces a copy that has no parent. Every column added to the Columns collection
 * gets this object as its Parent through the ItemAdded handler that Initialize wires up, and
 * GetElement walks a list of path segments to reach a nested column or documentation entry.
 */
namespace SyriVia.Patterns.PXWorkWith
{
	using System;
	using System.Collections.Generic;

	using Artech.Common.Collections;
	using Artech.Packages.Patterns.Objects;
	using Artech.Packages.Patterns;

	public class ViewTabColumnsElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;

		private bool m_Maximized;
		/// <summary>
		/// Tracks whether maximized still holds its default value. The Maximized setter clears it
		/// and LoadFrom reads it from the source attributes, and it decides whether SaveTo writes
		/// the attribute.
		/// </summary>
		private bool m_IsMaximizedDefault;
		private BaseCollection<ViewTabColumnElement> m_Columns;
		private DocumentationElement m_Documentation;

		private IPXWorkWithInstanceElement m_Parent;

		private string m_InternalPath;
		public ViewTabColumnsElement()
		{
			Initialize();
		}
		/// <summary>
		/// Resets every field and replaces the columns collection with a new empty one,
		/// re-attaching the ItemAdded handler. LoadFrom calls it, so any earlier columns and
		/// documentation are dropped before loading.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";

			this.m_Maximized = true;
			this.m_IsMaximizedDefault = true;
			this.m_Columns = new BaseCollection<ViewTabColumnElement>();
			this.m_Columns.ItemAdded += new EventHandler<CollectionItemEventArgs<ViewTabColumnElement>>(Columns_ItemAdded);
			this.m_Documentation = new DocumentationElement();
			this.m_Documentation.Parent = this;
			this.m_Documentation.ElementName = "documentation";

		}
		/// <summary>
		/// Reads through the parent, so it works only after Parent has been assigned.
		/// </summary>
		public PXWorkWithInstance Instance { get { return Parent.Instance; } }
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }
		internal string ElementName { get { return this.m_ElementName; } }

		public bool Maximized
		{
			get { return m_Maximized; }
			// Any explicit assignment, even of true, marks the value as non-default, so SaveTo
			// will write it.
			set { m_Maximized = value; m_IsMaximizedDefault = false; }
		}

		public IBaseCollection<ViewTabColumnElement> Columns { get { return this.m_Columns; } }

		public DocumentationElement Documentation { get { return this.m_Documentation; } }

		public ViewTabColumnElement AddViewTabColumn()
		{
			ViewTabColumnElement patternInstanceViewTabColumn = new ViewTabColumnElement();
			this.m_Columns.Add(patternInstanceViewTabColumn);
			return patternInstanceViewTabColumn;
		}
		/// <summary>
		/// Runs for every addition to m_Columns, including those made by AddViewTabColumn, LoadFrom
		/// and Clone, so each column ends up parented to this object.
		/// </summary>
		void Columns_ItemAdded(object sender, CollectionItemEventArgs<ViewTabColumnElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement patternInstanceDocumentationContent = new DocumentationContentElement();
			this.m_Documentation.Add(patternInstanceDocumentationContent);
			return patternInstanceDocumentationContent;
		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { this.m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ViewTabColumns")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ViewTabColumns"));
			}
			Initialize();
			this.m_ElementName = element.Name;
			// Both the value and its default state are read, so a source with no explicit
			// maximized setting is saved again without gaining the attribute.
			this.m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			this.m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "column":
							{
								ViewTabColumnElement column = new ViewTabColumnElement();
								column.LoadFrom(child);
								this.Columns.Add(column);
								break;
							}
					// Each child of the documentation node becomes one content entry; the
					// documentation node's own attributes are not read.
					case "documentation":
							{
								foreach (PatternInstanceElement contentChild in child.Children)
								{
									DocumentationContentElement docContent = new DocumentationContentElement();
									docContent.LoadFrom(contentChild);
									this.Documentation.Add(docContent);
								}
								break;
							}
					// Child names other than column and documentation are ignored without error.
					default:
							{
								break;
							}
				}   //switch

			}
		}
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ViewTabColumns")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ViewTabColumns"));
			}
			element.Initialize();
			// The flag is set without raising change notifications and is reset at the end of the
			// save.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			if (this.m_Columns != null)
			{
				foreach (ViewTabColumnElement column in this.Columns)
				{
					PatternInstanceElement child = element.Children.AddNewElement("column");
					column.SaveTo(child);
				}
			}
			if (this.m_Documentation != null)
			{
				// The documentation node is created only when there is content, and the loop below
				// finds it by name. With zero entries the loop does not run, so that lookup is
				// never reached.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in this.Documentation)
				{
					PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(child);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes nothing when the value is default or null, leaving the attribute as
		/// element.Initialize left it.
		/// </summary>
		void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Copies maximized, columns and documentation, using each child's own Clone. Element name,
		/// parent and internal path are not carried over, and because Maximized is set through its
		/// property, the copy treats it as non-default.
		/// </summary>
		public ViewTabColumnsElement Clone()
		{
			ViewTabColumnsElement ret = new ViewTabColumnsElement();
			ret.Maximized = this.Maximized;
			foreach (ViewTabColumnElement column in this.Columns)
			{
				ret.Columns.Add(column.Clone());
			}
			foreach (DocumentationContentElement content in this.Documentation)
			{
				ret.Documentation.Add(content.Clone());
			}
			return ret;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }
		/// <summary>
		/// Consumes the shared path list as it descends: each level removes the segment it handled
		/// before passing the rest on. For example, a first segment parsed as "column" with index 1
		/// returns Columns[1].GetElement on the remaining segments. An index outside the collection
		/// returns null rather than throwing.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childPath;
			int childIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childPath, out childIndex);
			path.RemoveAt(0);
			switch (childPath)
			{
				case "column":
						{
							if (this.Columns != null && childIndex >= 0 && childIndex < this.Columns.Count)
							{
								return this.Columns[childIndex].GetElement(path);
							}
							return null;
						}
				// A documentation segment with nothing after it returns the DocumentationElement
				// itself. Otherwise the next segment must name "content", and any other name
				// throws.
				case "documentation":
						{
							if (path.Count == 0)
							{
								return this.Documentation;
							}
							string childChildPath;
							int childChildIndex;
							PXWorkWithInstance.ParseChildPath(path[0], out childChildPath, out childChildIndex);
							if (childChildPath != "content")
							{
								throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", (childPath + "/" + childChildPath), this.GetType()));
							}
							path.RemoveAt(0);
							if (this.Documentation != null && childChildIndex >= 0 && childChildIndex < this.Documentation.Count)
							{
								return this.Documentation[childChildIndex].GetElement(path);
							}
							return null;
						}
			}
			// Reached for any first segment other than column or documentation.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childPath, this.GetType()));
		}
		/// <summary>
		/// Returns the same label for every instance, regardless of its element name or contents.
		/// </summary>
		public override string ToString()
		{
			return "Columns";
		}

	}
}
