/*
 * Holds the column settings of a transaction form in a work-with pattern instance: a maximized
 * flag, an ordered list of column elements and a documentation block. It maps them to and from a
 * PatternInstanceElement of type TransactionFormColumns. LoadFrom resets state through Initialize
 * and then rebuilds it from the element's attributes and its "column" and "documentation"
 * children, and SaveTo writes the same shape back. Columns get this object as Parent through the
 * collection's ItemAdded handler, so they can reach Instance through the parent chain. GetElement
 * resolves a path of child segments down into a column or a documentation content.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Framework;
using Artech.Common.Helpers;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
	public class TransactionFormColumnsElement : IPXWorkWithInstanceElement
	{
		#region Members

		/// <summary>
		/// Starts as "&lt;Unknown&gt;" and is replaced by the source element's name only in
		/// LoadFrom.
		/// </summary>
		protected string m_ElementName;

		private bool m_Maximized;
		/// <summary>
		/// True while Maximized still holds its default; SaveAttribute then skips the "maximized"
		/// attribute, so a default value is never written.
		/// </summary>
		private bool m_IsMaximizedDefault;

		private BaseCollection<TransactionFormColumnElement> m_Columns;
		private DocumentationElement m_Documentation;

		private IPXWorkWithInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public TransactionFormColumnsElement()
		{
			// Field setup lives in Initialize so that LoadFrom can run the same reset before
			// reading.
			Initialize();
		}

		/// <summary>
		/// Initializes all the properties with their default values.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Maximized = true;
			m_IsMaximizedDefault = true;

			// A fresh collection drops any columns from before a reload, and the handler must be
			// attached here because each new collection needs its own subscription.
			m_Columns = new BaseCollection<TransactionFormColumnElement>();
			m_Columns.ItemAdded += Columns_ItemAdded;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region Properties

		/// <summary>
		/// Gets the parent instance element.
		/// </summary>
		public PXWorkWithInstance Instance { get { return Parent.Instance; } }

		/// <summary>
		/// Gets or sets the parent element of this child.
		/// </summary>
		public IPXWorkWithInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return this.Parent; } }

		/// <summary>
		/// Name of this element.
		/// </summary>
		internal string ElementName { get { return m_ElementName; } }

		/// <summary>
		/// Any assignment clears the default flag, even assigning true, so the value is written on
		/// the next save.
		/// </summary>
		public bool Maximized { get { return m_Maximized; } set { m_Maximized = value; m_IsMaximizedDefault = false; } }

		/// <summary>
		/// Columnss collection
		/// </summary>
		public IBaseCollection<TransactionFormColumnElement> Columns { get { return m_Columns; } }

		/// <summary>
		/// Gets the documentation content.
		/// </summary>
		public DocumentationElement Documentation { get { return m_Documentation; } }

		#endregion

		/// <summary>
		/// The new column gets its Parent through Columns_ItemAdded as soon as it is added.
		/// </summary>
		public TransactionFormColumnElement AddTransactionFormColumn()
		{
			TransactionFormColumnElement columnsElement = new TransactionFormColumnElement();
			m_Columns.Add(columnsElement);

			return columnsElement;
		}

		/// <summary>
		/// Runs for every Add on m_Columns, including those in LoadFrom and Clone, so each column
		/// points back to this element.
		/// </summary>
		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormColumnElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement content = new DocumentationContentElement();
			m_Documentation.Add(content);

			return content;
		}
		
		/// <summary>
		/// Gets or sets the path of the instance element inside an instance.
		/// </summary>
		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }

		#region Load/Save Methods

		/// <summary>
		/// Loads the information for this object from an element.
		/// </summary>
		/// <param name="element"></param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Only elements whose Type is exactly "TransactionFormColumns" are accepted; any other
			// type throws before any state is changed.
			if (element.Type != "TransactionFormColumns")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionFormColumns"));
			}

			// Clears previous columns and documentation so that loading twice does not duplicate
			// children.
			Initialize();

			m_ElementName = element.Name;

			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			// The default flag is taken from the attribute collection, so a loaded value stays
			// unwritten on save if the source held only the default.
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");

			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Children with any name other than "column" or "documentation" are ignored.
				switch (childElement.Name)
				{
					case "column":
						{
							TransactionFormColumnElement newObject = new TransactionFormColumnElement();
							newObject.LoadFrom(childElement);
							this.Columns.Add(newObject);
						}
						break;
					case "documentation":
						// Each grandchild under "documentation" becomes one content entry, in
						// source order.
						foreach (PatternInstanceElement documentationElement in childElement.Children)
						{
							var documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(documentationElement);
							this.Documentation.Add(documentationContentElement);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Saves this object to an element.
		/// </summary>
		/// <param name="element"></param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "TransactionFormColumns")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionFormColumns"));
			}

			// Before saving set the attribute collection so no changed events are raised
			// This is used when the serialization of this element affects the validity of the pattern instance (which needs a refresh)
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Writes "maximized" only when it was explicitly set or loaded as non-default.
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);

			PatternInstanceElement childElement;

			if (m_Columns != null)
			{
				foreach (TransactionFormColumnElement columnsElement in Columns)
				{
					childElement = element.Children.AddNewElement("column");
					columnsElement.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				// The "documentation" child is created only when there is content, so an empty
				// block leaves no child behind; the loop below then does not run.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (var content in Documentation)
				{
					// Looks up the "documentation" child created above and appends one "content"
					// element per entry, keeping the order.
					var documentationContentElement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(documentationContentElement);
				}
			}

			// The path is read after the element is filled, so this object records where it now
			// lives.
			InternalPath = element.InternalPath;
			// Clears the flag set before saving, so later edits to the element raise their normal
			// change events.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Only if it's not the attribute default
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Other Methods

		/// <summary>
		/// Columns and documentation contents are copied through their own Clone, so the copy
		/// shares no child objects with this element.
		/// </summary>
		public TransactionFormColumnsElement Clone()
		{
			TransactionFormColumnsElement clone = new TransactionFormColumnsElement();

			clone.Maximized = this.Maximized;

			foreach (TransactionFormColumnElement _obj in Columns)
			{
				clone.Columns.Add(_obj.Clone());
			}
			foreach (DocumentationContentElement content in Documentation)
			{
				clone.Documentation.Add(content.Clone());
			}

			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Consumes the caller's list from the front: the first segment is parsed into a name and
		/// an index and removed, and the rest is passed down. An empty list means this element
		/// itself is the target.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// Return if it is the last in the path list
			if (path.Count == 0)
			{
				return this;
			}

			// Get the next element
			string name;
			int index;

			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);

			switch (name)
			{
				case "column":
					// An index outside 0..Count-1 returns null instead of throwing; for example,
					// index 3 with 3 columns gives null.
					if (this.Columns != null && index >= 0 && index < Columns.Count)
					{
						return this.Columns[index].GetElement(path);
					}
					return null;
				case "documentation":
					// "documentation" as the last segment returns the whole collection; otherwise
					// the next segment must name "content".
					if (path.Count == 0)
					{
						return Documentation;
					}
					string contentType;
					int contentIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out contentType, out contentIndex);
					if (contentType != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + contentType, this.GetType()));
					}
					path.RemoveAt(0);
					if (this.Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count)
					{
						return this.Documentation[contentIndex].GetElement(path);
					}
					return null;
				default:
					break;
			}

			// Reached for any name other than "column" or "documentation".
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			// Returns a fixed label whatever the element's name or contents.
			return "Columns";
		}

		#endregion
	}
}
