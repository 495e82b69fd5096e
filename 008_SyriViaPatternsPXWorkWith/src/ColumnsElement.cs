using System;
using System.Collections.Generic;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers.Structure;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Column group with a Maximized flag, its columns and documentation, mirrored to and from a
	/// "Columns" instance element.
	/// </summary>
	public class ColumnsElement : IPXWorkWithInstanceElement
	{
		private bool m_Maximized;
		private bool m_IsMaximizedDefault;
		private BaseCollection<ColumnElement> m_Columns;
		private DocumentationElement m_Documentation;

		private IPXWorkWithInstanceElement m_Parent = null;
		private string m_InternalPath;
		public ColumnsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Removes all attributes and children.
		/// </summary>
		public void Initialize()
		{
			// Maximized starts as true with the default flag set, so an untouched group saves no
			// "maximized" attribute.
			m_Maximized = true;

			m_IsMaximizedDefault = true;

			m_Columns = new BaseCollection<ColumnElement>();
			// The handler is attached to each new collection; since Initialize replaces the
			// collection, columns held before a reload are dropped.
			m_Columns.ItemAdded += new EventHandler<CollectionItemEventArgs<ColumnElement>>(Columns_ItemAdded);

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXWorkWithInstance Instance
		{
			// Needs Parent to be set; the chain ends at the instance.
			get { return this.Parent.Instance; }
		}

		/// <summary>
		/// The parent element.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		public bool Maximized
		{
			get { return m_Maximized; }
			set
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
		}

		public IBaseCollection<ColumnElement> Columns
		{
			get { return m_Columns; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnElement> e)
		{
			// Columns added through LoadFrom or Clone all get this group as their
			// parent here.
			e.Data.Parent = this;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#region Load Save methods
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Columns")
			{
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Columns"));
			}

			// Resets columns and documentation first so a second load does not append to the
			// earlier contents.
			Initialize();

			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			// Keeping the stored default flag stops a never-set value from being written out on
			// the next save.
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");

			PatternInstanceElement parentElement;
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					// Columns are added in stored order, which is the order the indices in
					// GetElement refer to.
					case "column":
						parentElement = child;
						ColumnElement column = new ColumnElement();
						column.LoadFrom(parentElement);
						this.Columns.Add(column);
						break;
					case "documentation":
						foreach (PatternInstanceElement grandChild in child.Children)
						{
							parentElement = grandChild;
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(parentElement);
							this.Documentation.Add(documentationContent);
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
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Columns"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);

			PatternInstanceElement parentElement;
			if (m_Columns != null)
			{
				// Written in list order, so a column's index is the same after saving and loading
				// again.
				foreach (ColumnElement column in this.Columns)
				{
					parentElement = element.Children.AddNewElement("column");
					column.SaveTo(parentElement);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// Only created when content exists; the lookup by name below runs only in that
					// case.
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					parentElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(parentElement);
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
		#endregion

		public ColumnsElement Clone()
		{
			ColumnsElement structure = new ColumnsElement();

			structure.Maximized = this.Maximized;
			foreach (ColumnElement column in this.Columns)
			{
				// The ItemAdded handler re-parents each cloned column to the new group.
				structure.Columns.Add(column.Clone());
			}
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				structure.Documentation.Add(documentationContent.Clone());
			}

			return structure;
		}

		//Clone
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return (IPXWorkWithInstanceElement)Clone();
		}

		/// <summary>
		/// Removes segments from the front of the caller's list; an empty path returns this group.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			string childPath;

			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
				case "column":
					// An index outside the column list returns null instead of throwing; unknown
					// child names throw below.
					if (Columns != null && childIndex >= 0 && childIndex < Columns.Count)
						return Columns[childIndex].GetElement(path);
					else
						return null;
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out childPath, out childIndex);
					if (childPath != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childPath, this.GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
						return Documentation[childIndex].GetElement(path);
					else
						return null;
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}

		public override string ToString()
		{
			return "Columns";
		}
	}
}
