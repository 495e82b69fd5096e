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
	/// Tab settings of a layout: an image position, a single optional tab and documentation.
	/// </summary>
	public class ViewTabsElement : IPXWorkWithInstanceElement
	{
		protected string					m_ElementName;
		private string						m_ImagePosition;
		private bool						m_IsImagePositionDefault;
		private ViewTabElement				m_Tab;
		private DocumentationElement		m_Documentation;
		private ViewLayoutElement			m_Parent;

		private string						m_InternalPath;

		/// <summary>
		/// Creates a new ViewTabsElement, with its default values.
		/// This constructor, while returning a valid element, does not 
		/// set the values according to a previously generated instance.
		/// </summary>
		/// <seealso cref="LoadFrom"/>
		public ViewTabsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes this object with its default values.
		/// </summary>
		public void Initialize()
		{
			// Unlike a layout, whose image position starts at "Platform Default", tabs start at
			// "Above Text". Their value list has no platform default.
			m_ElementName = "<Unknown>";
			// ImagePosition
			m_ImagePosition = "Above Text";
			m_IsImagePositionDefault = true;
			// Tab
			m_Tab = null;
			// Documentation
			m_Documentation = new DocumentationElement();	
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region Properties

		public PXWorkWithInstance Instance { get { return Parent.Instance; } }
		public ViewLayoutElement Parent
		{
			get { return m_Parent;}
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string ImagePosition
		{
			get { return m_ImagePosition; }
			set {
				m_ImagePosition = value;
				m_IsImagePositionDefault = false;
			}
		}

		public ViewTabElement Tab
		{
			get { return m_Tab; }
			set {
				m_Tab = value;
				// Assigning also makes these tabs the tab's parent, so the value must not be null.
				m_Tab.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		#endregion

		#region Methods

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement FromViewTabsElement = new DocumentationContentElement();
			m_Documentation.Add( FromViewTabsElement );

			return FromViewTabsElement;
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
		/// <remarks>This object can only be loaded from an element of type ViewTabs.</remarks>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewTabs")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName, "ViewTabs"));
			}

			// Resets to defaults and fresh collections before reading, so a reload does not keep
			// earlier documentation. Unknown child names are skipped.
			this.Initialize();

			m_ElementName = element.Name;

			// ImagePosition
			m_ImagePosition = element.Attributes.GetPropertyValue<string>("imagePosition");
			// The default flag comes from the stored element, so an unset image position stays
			// unsaved on the next save.
			m_IsImagePositionDefault = element.Attributes.IsPropertyDefault("imagePosition");

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "tab":
					{
						ViewTabElement tempTab = new ViewTabElement();
						tempTab.LoadFrom(child);
						// Only one tab is kept, so when several "tab" children exist the last one
						// read wins. With none, Tab stays null.
						this.Tab = tempTab;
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
		/// <remarks>This object can only save to an element of type ViewTabs.</remarks>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewTabs")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					GetType().FullName, "ViewTabs"));
			}

			element.Initialize();

			// The flag stays set while the attribute and the children are written, and it is reset
			// at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// ImagePosition
			this.SaveAttribute(element, "imagePosition", this.m_ImagePosition, this.m_IsImagePositionDefault);

			// Tab
			if (this.m_Tab != null)
			{
				// The tab is written only when present; loading an element without a "tab" child
				// leaves Tab null.
				PatternInstanceElement child1 = element.Children.AddNewElement("tab");
				this.m_Tab.SaveTo(child1);
			}

			// Documentation
			if (this.m_Documentation != null)
			{
				// The "documentation" wrapper exists only when there is content. The loop below
				// looks it up by name, so the check and the loop must stay together.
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

		/// <summary>
		/// Writes the value only when it was set explicitly and is not null. Otherwise the
		/// attribute stays unset on the reset element and loads back as default.
		/// </summary>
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
		/// Clones the current ViewTabsElement instance. The new instance will have 
		/// the same values than this instance.
		/// </summary>
		/// <returns>A new instance of a ViewTabsElement.</returns>
		public ViewTabsElement Clone()
		{
			ViewTabsElement Clone = new ViewTabsElement();

			Clone.ImagePosition = this.ImagePosition;
			// The tab is optional, so it is copied only when present; the setter makes the clone
			// its parent.
			if (this.Tab != null)
			{
				Clone.Tab = this.Tab.Clone();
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
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string elementName;
				int elementIndex;
				// Consumes the path in place, one segment per level. A name not handled below
				// throws, and an index out of range returns null.
				PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
				path.RemoveAt(0);
				switch (elementName)
				{
					case "tab":
					{
						// There is a single tab, so the index parsed from the segment is ignored.
						// A missing Tab yields null.
						if ((this.Tab != null))
						{
							return this.Tab.GetElement(path);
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
			// Shows the stored element name, which is "<Unknown>" until the object is loaded.
			return ElementName;
		}

		#endregion

		#region Possible Enum Values

		// Possible ImagePosition Values
		public static class ImagePositionValue
		{
			/// <summary>
			/// Allowed ImagePosition values for tabs. Unlike ViewLayoutElement, there is no
			/// "Platform Default".
			/// </summary>
			public const string AboveText = "Above Text";
			public const string BelowText = "Below Text";
			public const string BeforeText = "Before Text";
			public const string AfterText = "After Text";
			public const string BehindText = "Behind Text";
		}

		#endregion
	}
}
