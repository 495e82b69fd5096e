/*
 * Holds one view layout of a PXWorkWithInstance as an editable object tree. It has four string
 * settings (platform, mode type, orientation and image position), a fixed-data list, an optional
 * tabs child and documentation content. Each setting is paired with a flag recording whether it
 * still carries its default; LoadFrom reads that flag from the stored element and SaveTo uses it
 * to decide which attributes to write. LoadFrom and SaveTo convert between this object and a
 * PatternInstanceElement whose children are named fixedData, tabs and documentation, and
 * GetElement follows the same names along a path to reach a nested object. The fixed-data, tabs
 * and documentation children get this layout as their Parent, while Instance is resolved through
 * the parent chain.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements IPXWorkWithInstanceElement so it can be reached through the interface's Parent
	/// and Clone members; its own Parent is a ViewLayoutsElement, which sets it when the layout is
	/// added to its Layouts collection.
	/// </summary>
	public class ViewLayoutElement : IPXWorkWithInstanceElement
	{
		protected string					m_ElementName;
		private string						m_Platform;
		/// <summary>
		/// Each Is...Default flag tracks whether its paired value is still the default: true after
		/// Initialize, cleared by the public setter, and taken from the stored attribute on load.
		/// </summary>
		private bool						m_IsPlatformDefault;
		private string						m_Type;
		private bool						m_IsTypeDefault;
		private string						m_Orientation;
		private bool						m_IsOrientationDefault;
		private string						m_ImagePosition;
		private bool						m_IsImagePositionDefault;
		private FixedDataElement			m_FixedData;
		/// <summary>
		/// Null until a tabs child is assigned or loaded; SaveTo, Clone and GetElement each check
		/// for null before using it.
		/// </summary>
		private ViewTabsElement				m_Tabs;
		private DocumentationElement		m_Documentation;
		private ViewLayoutsElement			m_Parent;

		/// <summary>
		/// Path of the PatternInstanceElement this object was last loaded from or saved to.
		/// </summary>
		private string						m_InternalPath;

		/// <summary>
		/// Creates a new ViewLayoutElement, with its default values.
		/// This constructor, while returning a valid element, does not 
		/// set the values according to a previously generated instance.
		/// </summary>
		/// <seealso cref="LoadFrom"/>
		public ViewLayoutElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes this object with its default values.
		/// </summary>
		public void Initialize()
		{
			// Resets every field to its default. Because the FixedData and Documentation
			// containers are replaced with new empty ones and Tabs is cleared, calling this (as
			// LoadFrom does) discards children added earlier instead of accumulating them.
			m_ElementName = "<Unknown>";
			// Platform
			m_Platform = null;
			m_IsPlatformDefault = true;
			// Type
			m_Type = "Any Mode";
			m_IsTypeDefault = true;
			// Orientation
			m_Orientation = "Any Orientation";
			m_IsOrientationDefault = true;
			// ImagePosition
			m_ImagePosition = "Platform Default";
			m_IsImagePositionDefault = true;
			// FixedData
			m_FixedData = new FixedDataElement();	
			// The container gets this layout as Parent and a fixed element name before any items
			// are added to it.
			m_FixedData.Parent = this;
			m_FixedData.ElementName = "fixedData";
			// Tabs
			m_Tabs = null;
			// Documentation
			m_Documentation = new DocumentationElement();	
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region Properties

		/// <summary>
		/// Resolved through the parent chain, so reading it requires Parent to have been set.
		/// </summary>
		public PXWorkWithInstance Instance { get { return Parent.Instance; } }
		public ViewLayoutsElement Parent
		{
			get { return m_Parent;}
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Platform
		{
			get { return m_Platform; }
			// Any assignment, even of the current or default value, marks the setting as
			// explicitly set, so SaveAttribute will write it if it is non-null; Type, Orientation
			// and ImagePosition behave the same way.
			set {
				m_Platform = value;
				m_IsPlatformDefault = false;
			}
		}

		public string Type
		{
			get { return m_Type; }
			set {
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}

		public string Orientation
		{
			get { return m_Orientation; }
			set {
				m_Orientation = value;
				m_IsOrientationDefault = false;
			}
		}

		public string ImagePosition
		{
			get { return m_ImagePosition; }
			set {
				m_ImagePosition = value;
				m_IsImagePositionDefault = false;
			}
		}

		public FixedDataElement FixedData
		{
			get { return m_FixedData; }
		}

		public ViewTabsElement Tabs
		{
			get { return m_Tabs; }
			// Assigning also makes this layout the tabs' Parent, so their Instance resolves
			// through here.
			set {
				m_Tabs = value;
				m_Tabs.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates an empty fixed-data attributes item, appends it to FixedData and returns it for
		/// the caller to fill in.
		/// </summary>
		public FixedDataAttributesElement AddFixedDataAttributes()
		{
			FixedDataAttributesElement FromViewLayoutElement = new FixedDataAttributesElement();
			m_FixedData.Add( FromViewLayoutElement );

			return FromViewLayoutElement;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement FromViewLayoutElement = new DocumentationContentElement();
			m_Documentation.Add( FromViewLayoutElement );

			return FromViewLayoutElement;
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
		/// <remarks>This object can only be loaded from an element of type ViewLayout.</remarks>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewLayout")
			{
				// Only an element whose Type is ViewLayout is accepted; any other type raises
				// PatternInstanceException before anything on this object except InternalPath has
				// changed.
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName, "ViewLayout"));
			}

			this.Initialize();

			m_ElementName = element.Name;

			// Platform
			m_Platform = element.Attributes.GetPropertyValue<string>("platform");
			// The flag comes from the stored attribute rather than being cleared, so a value that
			// was never set explicitly stays default and is not written back on save.
			m_IsPlatformDefault = element.Attributes.IsPropertyDefault("platform");
			// Type
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			// Orientation
			m_Orientation = element.Attributes.GetPropertyValue<string>("orientation");
			m_IsOrientationDefault = element.Attributes.IsPropertyDefault("orientation");
			// ImagePosition
			m_ImagePosition = element.Attributes.GetPropertyValue<string>("imagePosition");
			m_IsImagePositionDefault = element.Attributes.IsPropertyDefault("imagePosition");

			// Children are matched by name and any other name is ignored. Every child under
			// fixedData is loaded as a FixedDataAttributesElement and every child under
			// documentation as a DocumentationContentElement, whatever its own name; if tabs
			// appears more than once, the last one wins.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "fixedData":
					{
						foreach (PatternInstanceElement child0 in child.Children)
						{
							FixedDataAttributesElement tempFixedDataAttributes = new FixedDataAttributesElement();
							tempFixedDataAttributes.LoadFrom(child0);
							this.FixedData.Add(tempFixedDataAttributes);
						}
					}
					break;

					case "tabs":
					{
						ViewTabsElement tempTabs = new ViewTabsElement();
						tempTabs.LoadFrom(child);
						this.Tabs = tempTabs;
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
		/// <remarks>This object can only save to an element of type ViewLayout.</remarks>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ViewLayout")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					GetType().FullName, "ViewLayout"));
			}

			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Platform
			this.SaveAttribute(element, "platform", this.m_Platform, this.m_IsPlatformDefault);
			// Type
			this.SaveAttribute(element, "type", this.m_Type, this.m_IsTypeDefault);
			// Orientation
			this.SaveAttribute(element, "orientation", this.m_Orientation, this.m_IsOrientationDefault);
			// ImagePosition
			this.SaveAttribute(element, "imagePosition", this.m_ImagePosition, this.m_IsImagePositionDefault);

			// FixedData
			if (this.m_FixedData != null)
			{
				// The fixedData node is created only when there is at least one item, which is
				// also the only case in which the loop below runs, so the lookup by name finds the
				// node just created.
				if (this.m_FixedData.Count > 0)
				{
					element.Children.AddNewElement("fixedData");
				}
				foreach (FixedDataAttributesElement child0 in this.FixedData)
				{
					PatternInstanceElement childElement0 = element.Children["fixedData"].Children.AddNewElement("fixedDataAttributes");
					child0.SaveTo(childElement0);
				}
			}

			// Tabs
			if (this.m_Tabs != null)
			{
				// Tabs is written only when it is non-null, which matches LoadFrom leaving Tabs
				// null when no tabs child exists.
				PatternInstanceElement child1 = element.Children.AddNewElement("tabs");
				this.m_Tabs.SaveTo(child1);
			}

			// Documentation
			if (this.m_Documentation != null)
			{
				// Same rule as fixedData: the documentation node exists only if there is content,
				// and each item is saved under a child named content.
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

			// InternalPath is refreshed from the element written to, so it reflects the last save.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A value is written only when it was set explicitly and is non-null. Example: after
			// Initialize, Type is 'Any Mode' with its flag true, so no type attribute is written;
			// after setting Type to 'Edit' the flag is false and type = 'Edit' is written.
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Clones the current ViewLayoutElement instance. The new instance will have 
		/// the same values than this instance.
		/// </summary>
		/// <returns>A new instance of a ViewLayoutElement.</returns>
		public ViewLayoutElement Clone()
		{
			// Values are copied through the public setters, which clears all four default flags on
			// the clone, so SaveTo on the clone writes every non-null setting even where the
			// original kept defaults. ElementName stays '<Unknown>' and Parent stays unset on the
			// new object.
			ViewLayoutElement Clone = new ViewLayoutElement();

			Clone.Platform = this.Platform;
			Clone.Type = this.Type;
			Clone.Orientation = this.Orientation;
			Clone.ImagePosition = this.ImagePosition;
			// Adds each item's own Clone result rather than the item itself.
			foreach (FixedDataAttributesElement fixedData in this.FixedData)
			{
				Clone.FixedData.Add(fixedData.Clone());
			}
			if (this.Tabs != null)
			{
				Clone.Tabs = this.Tabs.Clone();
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
			// Resolves a path one segment at a time. Each segment is parsed by ParseChildPath into
			// a name and an index, and used segments are removed from the caller's list, so the
			// list is consumed. An empty path returns this layout.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string elementName;
				int elementIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
				path.RemoveAt(0);
				// An unknown first name throws PatternInstanceException, whereas a known name with
				// a missing child or an index outside 0..Count-1 returns null. Example: with three
				// fixed-data items, a fixedData segment followed by a fixedDataAttributes segment
				// with index 2 delegates to FixedData[2] with the rest of the path; index 3
				// returns null.
				switch (elementName)
				{
					case "fixedData":
					{
						if (path.Count == 0)
						{
							// fixedData
							return this.FixedData;
						}
						else
						{
							string elementName0;
							int elementIndex0;
							PXWorkWithInstance.ParseChildPath(path[0], out elementName0, out elementIndex0);
							// Beneath fixedData only the name fixedDataAttributes is valid, and
							// the error message names both segments.
							if (elementName0 != "fixedDataAttributes")
							{
								throw new PatternInstanceException(string.Format(
									"Child '{0}' not found in '{1}'.", elementName + "/" + elementName0, GetType()));
							}
							path.RemoveAt(0);
							if ((this.FixedData != null) && (elementIndex0 >= 0) && (elementIndex0 < this.FixedData.Count))
							{
								return this.FixedData[elementIndex0].GetElement(path);
							}
						}
					}
					return null;

					case "tabs":
					{
						// The index parsed from a tabs segment is not used, since there is at most
						// one tabs child.
						if ((this.Tabs != null))
						{
							return this.Tabs.GetElement(path);
						}
					}
					return null;

					case "documentation":
					{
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
							// Same shape as fixedData, but the only valid second segment is
							// content.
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
			// A null Platform formats as an empty string, so a fresh layout shows ' Any
			// Orientation Layout' with a leading space; Platform 'Phone' with Orientation
			// 'Portrait' shows 'Phone Portrait Layout'.
			return string.Format(CultureInfo.CurrentCulture, "{0} {1} Layout", new object[] { Platform, Orientation });
		}

		#endregion

		#region Possible EnumValues

		/// <summary>
		/// String values for ImagePosition; PlatformDefault is the one Initialize uses.
		/// </summary>
		public static class ImagePositionValue
		{
			public const string PlatformDefault = "Platform Default";
			public const string AboveText = "Above Text";
			public const string BelowText = "Below Text";
			public const string BeforeText = "Before Text";
			public const string AfterText = "After Text";
			public const string BehindText = "Behind Text";
		}
		/// <summary>
		/// String values for Orientation; AnyOrientation is the default set by Initialize.
		/// </summary>
		public static class OrientationValue
		{
			public const string AnyOrientation = "Any Orientation";
			public const string Landscape = "Landscape";
			public const string Portrait = "Portrait";
		}
		/// <summary>
		/// String values for Type; AnyMode is the default set by Initialize.
		/// </summary>
		public static class TypeValue
		{
			public const string AnyMode = "Any Mode";
			public const string View = "View";
			public const string Edit = "Edit";
		}

		#endregion
	}
}
