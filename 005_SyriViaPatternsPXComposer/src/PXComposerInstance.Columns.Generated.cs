/*
 * Models a Columns element: an ordered list of ColumnElement children plus a maximized flag, a
 * height attribute and a documentation list. Each column added to the list gets this object as its
 * Parent through the ItemAdded handler, and that link is how ColumnElement.Instance reaches
 * further up the tree. LoadFrom and SaveTo convert to and from the stored PatternInstanceElement
 * tree and write only attributes that were set explicitly. GetElement resolves a path one segment
 * at a time, and Clone makes a detached deep copy.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Helpers;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Define el comportamiento de un elemento Columns.
	/// </summary>
	public class ColumnsElement: IPXComposerInstanceElement
	{
		#region Members working in designtime
		#region Meber variables
		/// <summary>
		/// Filled from the stored element's name by LoadFrom and not copied by Clone.
		/// </summary>
		protected string m_ElementName;
		#endregion

		#region Misc methods and properties
		public ColumnsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Maximized starts true with its default flag set, so a fresh object that is saved stores
		/// no maximized attribute. Like ColumnElement.Initialize, this replaces both lists and
		/// drops any children.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Maximized = true;
			m_IsMaximizedDefault = true;
			m_Height = "";
			m_IsHeightDefault = true;
			m_Columns = new BaseCollection<ColumnElement>();
			m_Columns.ItemAdded += new EventHandler<CollectionItemEventArgs<ColumnElement>>(Columns_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Get the PXComposerInstance this element belongs to.
		/// If it doesn't (i.e. its a clone), this property throws an exception.
		/// </summary>
		public PXComposerInstance Instance
		{
			// Parent is typed as the interface because a ColumnElement can own this element; with
			// no parent set, this throws NullReferenceException.
			get { return Parent.Instance; }
		}

		private IPXComposerInstanceElement m_Parent; /// See ColumnsElement.Parent
		public IPXComposerInstanceElement Parent
		{
			get { return m_Parent;  }
			internal set { m_Parent = value; }
		}
		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}


		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		//PXComposerInstanceElementInternals
		private bool m_Maximized; // See ColumnsElement.Maximized
		/// <summary>
		/// Needed because a bool cannot show "unset" by itself; it becomes false through the setter
		/// or when LoadFrom reads a non-default stored value.
		/// </summary>
		private bool m_IsMaximizedDefault;

		private string m_Height; // See ColumnsElement.Height
		private bool m_IsHeightDefault;

		private BaseCollection<ColumnElement> m_Columns; // See ColumnsElement.Columns
		private DocumentationElement m_Documentation; // See ColumnsElement.Documentation
		//PXComposerInstanceElementAccessors

		/// <summary>
		/// Gets or sets the element "maximized".
		/// </summary>
		public bool Maximized
		{
			get { return m_Maximized; }
			// Setting Maximized to true still marks it as explicit, so SaveTo then writes true
			// even though it equals the initial value.
			set { m_Maximized = value; m_IsMaximizedDefault = false; }
		}		
		/// <summary>
		/// Gets or sets the element "height".
		/// </summary>
		public string Height
		{
			get { return m_Height; }
			set { m_Height = value; m_IsHeightDefault = false; }
		}
		/// <summary>
		/// Gets the element "columns".
		/// </summary>
		public IBaseCollection<ColumnElement> Columns
		{
			get { return m_Columns; }
		}
		/// <summary>
		/// Gets the element "documentation".
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public ColumnElement AddColumn()
		{
			ColumnElement result = new ColumnElement();
			m_Columns.Add(result);
			return result;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnElement> e)
		{
			// Points each added column at this object; this is where ColumnElement.Parent gets its
			// value.
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement result = new DocumentationContentElement();
			m_Documentation.Add(result);
			return result;
		}

		#region XML para el snapshot

		#region Misc methods and properties
		private string m_InternalPath;
		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }
		#endregion

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Columns")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Columns"));
			}
			// Resetting first discards any existing columns and documentation, so a load replaces
			// content rather than merging into it.
			this.Initialize();
			m_ElementName = element.Name;
			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			// Each attribute is read together with a flag that says whether it held its default,
			// so SaveTo can leave defaults out.
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			foreach (PatternInstanceElement item in element.Children)
			{
				// "column" children are added in stored order, and unrecognised names are ignored.
				switch (item.Name)
				{
					case "column":
						{
							ColumnElement newItem = new ColumnElement();
							newItem.LoadFrom(item);
							Columns.Add(newItem);
							break;
						}
					case "documentation":
						foreach (PatternInstanceElement childElement in item.Children)
						{
							DocumentationContentElement newItem = new DocumentationContentElement();
							newItem.LoadFrom(childElement);
							Documentation.Add(newItem);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Columns")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Columns"));
			}
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// The boxed bool is never null, so only the default flag decides whether maximized is
			// written.
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			// Columns are written before documentation; LoadFrom handles the two in whatever order
			// they are stored.
			if (m_Columns != null)
			{
				foreach (ColumnElement item in Columns)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("column");
					item.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in this.Documentation)
				{
					// The name lookup finds the wrapper created above; the loop runs only when
					// Count is above zero, so the wrapper already exists.
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(childElement);
				}
			}
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		/// <summary>
		/// Recursively copies the element and all it's child elements in memory.
		/// </summary>
		public ColumnsElement Clone()
		{
			ColumnsElement clone = new ColumnsElement();
			// Copying through the setters marks maximized and height as explicitly set on the
			// clone.
			clone.Maximized = Maximized;
			clone.Height = Height;
			foreach (ColumnElement item in this.Columns)
			{
				// The clone's ItemAdded handler parents each cloned column to the clone.
				clone.Columns.Add(item.Clone());
			}
			foreach (DocumentationContentElement item in Documentation)
			{
				clone.Documentation.Add(item.Clone());
			}
			return clone;
		}
		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone();
		}

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childName;
			int childIndex;
			PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			string tempName;
			int tempIx;
			switch (childName)
			{
				case "column":
					// The index selects from the column list, an index out of range gives null,
					// and that column resolves the rest of the path.
					return (Columns != null && childIndex >= 0 && childIndex < Columns.Count) ? Columns[childIndex].GetElement(path) : null;
				case "documentation":
					// "documentation" alone returns the whole list; a following segment must be a
					// content entry, indexed into the documentation list.
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						PXComposerInstance.ParseChildPath(path[0], out tempName, out tempIx);
						if (tempName != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + tempName, this.GetType()));
						}
						path.RemoveAt(0);
						return (Documentation != null && tempIx >= 0 && tempIx < Documentation.Count) ? Documentation[tempIx].GetElement(path) : null;
					}
				default:
					// An unknown child name throws, whereas a bad index gives null.
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}
		public override string ToString()
		{
			return "Columns";
		}
		#endregion
}
}
