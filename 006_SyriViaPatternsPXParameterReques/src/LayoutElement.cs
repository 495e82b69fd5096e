/*
 * Holds the settings of one layout inside a PXParameterRequest pattern instance and copies them to
 * and from the generic PatternInstanceElement tree. Each simple setting pairs a value with a flag
 * that records whether it still holds its default. The public setters clear that flag, LoadFrom
 * reads both from the element's attributes, and SaveTo writes a value only when its flag is
 * cleared and it is not null. The optional attributes, tabs and grid sections and the
 * documentation contents are handled by their own LoadFrom, SaveTo, Clone and GetElement methods,
 * with this layout set as their parent. Instance is resolved by walking up through the owning
 * LayoutsElement.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using System.Globalization;
using System.Security.Cryptography;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXParameterRequest;
namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// This object represents an element that belongs to an instance of pattern PXParameterRequest.
	/// </summary>
	public class LayoutElement : IPXParameterRequestInstanceElement
	{
		/// <summary> Element name. This is the name you use when you write this element in the 'Element' attribute of the 'Layout' patterns. You should never overwrite it's value; it is used by the object's 'Save' functionality. </summary>
		protected string m_ElementName;
		/// <summary>
		/// Each setting below is a value plus an Is...Default flag. The flag stays true until a
		/// setter or LoadFrom clears it, and SaveTo skips the value while the flag is true.
		/// </summary>
		private string m_Platform;
		private bool m_IsPlatformDefault;
		private string m_Orientation;
		private bool m_IsOrientationDefault;
		private string m_RowColumnsDependant;
		private bool m_IsRowColumnsDependantDefault;
		private bool m_Maximized;
		private bool m_IsMaximizedDefault;
		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;
		private string m_AttributeThemeClass;
		private bool m_IsAttributeThemeClassDefault;
		private string m_AttributeCellThemeClass;
		private bool m_IsAttributeCellThemeClassDefault;
		private string m_LabelThemeClass;
		private bool m_IsLabelThemeClassDefault;
		private string m_LabelCellThemeClass;
		private bool m_IsLabelCellThemeClassDefault;
		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;
		/// <summary>
		/// Optional sections: null means the section is absent, and SaveTo then writes no child
		/// element for it.
		/// </summary>
		private AttributesElement m_Attributes;
		private TabsElement m_Tabs;
		private GridElement m_Grid;
		/// <summary>
		/// Created by Initialize, so it is not null after construction or LoadFrom; SaveTo and
		/// Clone iterate it directly.
		/// </summary>
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Set by the owning LayoutsElement when this layout is added to its collection.
		/// </summary>
		private SyriVia.Patterns.PXParameterRequest.LayoutsElement m_Parent;
		/// <summary>
		/// Copied from the pattern element on each LoadFrom and SaveTo.
		/// </summary>
		private string m_InternalPath;
		public LayoutElement()
		{
			Initialize();
		}
		/// <summary>
		/// Puts every setting back to its default and marks it default, drops the optional
		/// sections, and replaces the documentation with a new empty one named "documentation"
		/// whose parent is this layout. LoadFrom calls it first, so nothing from an earlier load
		/// survives.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Platform = null;
			m_IsPlatformDefault = true;
			// These defaults equal OrientationValue.AnyOrientation,
			// RowColumnsDependantValue.Default and DescriptionPositionValue.Default declared
			// below.
			m_Orientation = "Any Orientation";
			m_IsOrientationDefault = true;
			m_RowColumnsDependant = "<default>";
			m_IsRowColumnsDependantDefault = true;
			m_Maximized = false;
			m_IsMaximizedDefault = true;
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;
			m_AttributeThemeClass = null;
			m_IsAttributeThemeClassDefault = true;
			m_AttributeCellThemeClass = null;
			m_IsAttributeCellThemeClassDefault = true;
			m_LabelThemeClass = null;
			m_IsLabelThemeClassDefault = true;
			m_LabelCellThemeClass = null;
			m_IsLabelCellThemeClassDefault = true;
			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;
			m_Attributes = null;
			m_Tabs = null;
			m_Grid = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		/// <summary>
		/// Delegates to the parent collection, so a layout must have been added to a LayoutsElement
		/// first; until then Parent is null and there is nothing to ask.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return ((IPXParameterRequestInstanceElement)Parent).Instance;
			}
		}
		public SyriVia.Patterns.PXParameterRequest.LayoutsElement Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}
		/// <summary>
		/// Exposes the typed parent through the shared element interface, so generic code can walk
		/// up the tree.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		/// <summary>
		/// "&lt;Unknown&gt;" until LoadFrom copies the pattern element's name.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		/// <summary> Platform in which this layout will be used. </summary>
		public string Platform
		{
			get
			{
				return m_Platform;
			}
			set
			{
				m_Platform = value;
				m_IsPlatformDefault = false;
			}
		}
		/// <summary> Orientation of the device layout. </summary>
		public string Orientation
		{
			get
			{
				return m_Orientation;
			}
			set
			{
				// Every setter clears the default flag even when the new value equals the default.
				// For example, setting Orientation to "Any Orientation" makes SaveTo write "Any
				// Orientation" explicitly instead of leaving the attribute unset.
				m_Orientation = value;
				m_IsOrientationDefault = false;
			}
		}
		/// <summary>
		/// String values meant for Orientation; the property itself accepts any string.
		/// </summary>
		public static class OrientationValue
		{
			public const string AnyOrientation = "Any Orientation";
			public const string Landscape = "Landscape";
			public const string Portrait = "Portrait";
		}
		/// <summary> Determines if the layout is row/columns dependant. If not, it means this layout can be shared between multiple row/column counts. </summary>
		public string RowColumnsDependant
		{
			get
			{
				return m_RowColumnsDependant;
			}
			set
			{
				m_RowColumnsDependant = value;
				m_IsRowColumnsDependantDefault = false;
			}
		}
		/// <summary>
		/// The setting is a three-state string rather than a bool, so "&lt;default&gt;" can be told
		/// apart from an explicit "True" or "False".
		/// </summary>
		public static class RowColumnsDependantValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		/// <summary> Indicates if the forms used to display variables in this layout should be displayed maximized or not. </summary>
		public bool Maximized
		{
			get
			{
				return m_Maximized;
			}
			set
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
		}
		/// <summary> Class used by the HTML div that will contain the entire layout. </summary>
		public string ThemeClass
		{
			get
			{
				return m_ThemeClass;
			}
			set
			{
				m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
		}
		/// <summary> Value for the class of the html div that will contain each attribute. </summary>
		public string AttributeThemeClass
		{
			get
			{
				return m_AttributeThemeClass;
			}
			set
			{
				m_AttributeThemeClass = value;
				m_IsAttributeThemeClassDefault = false;
			}
		}
		/// <summary> Value for the class of the html div that will contain each attribute cell (empty by default). </summary>
		public string AttributeCellThemeClass
		{
			get
			{
				return m_AttributeCellThemeClass;
			}
			set
			{
				m_AttributeCellThemeClass = value;
				m_IsAttributeCellThemeClassDefault = false;
			}
		}
		/// <summary> Value for the class of the html div that will contain each label. </summary>
		public string LabelThemeClass
		{
			get
			{
				return m_LabelThemeClass;
			}
			set
			{
				m_LabelThemeClass = value;
				m_IsLabelThemeClassDefault = false;
			}
		}
		/// <summary> Value for the class of the html div that will contain each label cell (empty by default). </summary>
		public string LabelCellThemeClass
		{
			get
			{
				return m_LabelCellThemeClass;
			}
			set
			{
				m_LabelCellThemeClass = value;
				m_IsLabelCellThemeClassDefault = false;
			}
		}
		/// <summary> Indicates where the variable description should be displayed, left or top. </summary>
		public string DescriptionPosition
		{
			get
			{
				return m_DescriptionPosition;
			}
			set
			{
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
			}
		}
		public static class DescriptionPositionValue
		{
			public const string Default = "<default>";
			public const string Left = "Left";
			public const string Top = "Top";
		}
		/// <summary>
		/// The value must not be null, because the setter immediately makes this layout its Parent;
		/// to clear the section, Initialize sets the field directly. Tabs and Grid below follow the
		/// same rule.
		/// </summary>
		public AttributesElement Attributes
		{
			get
			{
				return m_Attributes;
			}
			set
			{
				m_Attributes = value;
				m_Attributes.Parent = this;
			}
		}
		public TabsElement Tabs
		{
			get
			{
				return m_Tabs;
			}
			set
			{
				m_Tabs = value;
				m_Tabs.Parent = this;
			}
		}
		public GridElement Grid
		{
			get
			{
				return m_Grid;
			}
			set
			{
				m_Grid = value;
				m_Grid.Parent = this;
			}
		}
		/// <summary>
		/// Get-only: contents are added through AddDocumentationContent or directly on the returned
		/// collection.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}
		/// <summary>
		/// Creates an empty content item, appends it to this layout's documentation and returns it
		/// for the caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement childElement = new DocumentationContentElement();
			m_Documentation.Add(childElement);
			return childElement;
		}
		/// <summary>
		/// Set only internally, by LoadFrom and SaveTo.
		/// </summary>
		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}
		/// <summary>
		/// Rebuilds this layout from a pattern element of type "Layout". Initialize clears the old
		/// state first; then each attribute value and its default flag are read, and each known
		/// child is loaded into a new object. Children with other names are ignored. A repeated
		/// attributes, tabs or grid child replaces the earlier one, while documentation contents
		/// accumulate.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			// Any type other than "Layout" is rejected before anything is reset, so the object
			// keeps its prior state.
			if (element.Type != "Layout")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Layout"));
			}
			Initialize();
			m_ElementName = element.Name;
			m_Platform = element.Attributes.GetPropertyValue<string>("platform");
			m_IsPlatformDefault = element.Attributes.IsPropertyDefault("platform");
			m_Orientation = element.Attributes.GetPropertyValue<string>("orientation");
			m_IsOrientationDefault = element.Attributes.IsPropertyDefault("orientation");
			m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
			m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
			// GetPropertyValue is read with the type of each field, bool here and string for the
			// others.
			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
			m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
			m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");
			m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
			m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
			m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
			m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
			m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
			m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			// Children are matched by element name, not by type.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "attributes":
						// attributes
						SyriVia.Patterns.PXParameterRequest.AttributesElement PXParameterRequest_AttributesElementVar = new SyriVia.Patterns.PXParameterRequest.AttributesElement();
						PXParameterRequest_AttributesElementVar.LoadFrom(childElement);
						// Assigned through the property rather than the field, so the new
						// section's Parent becomes this layout.
						Attributes = PXParameterRequest_AttributesElementVar;
						break;
					case "tabs":
						// tabs
						SyriVia.Patterns.PXParameterRequest.TabsElement PXParameterRequest_TabsElementVar = new SyriVia.Patterns.PXParameterRequest.TabsElement();
						PXParameterRequest_TabsElementVar.LoadFrom(childElement);
						Tabs = PXParameterRequest_TabsElementVar;
						break;
					case "grid":
						// grid
						SyriVia.Patterns.PXParameterRequest.GridElement PXParameterRequest_GridElementVar = new SyriVia.Patterns.PXParameterRequest.GridElement();
						PXParameterRequest_GridElementVar.LoadFrom(childElement);
						Grid = PXParameterRequest_GridElementVar;
						break;
					case "documentation":
						// Every child under the documentation element is loaded as one content
						// item, in document order.
						foreach (PatternInstanceElement childElement2 in childElement.Children)
						{
							DocumentationContentElement documentationContentElementVar = new DocumentationContentElement();
							documentationContentElementVar.LoadFrom(childElement2);
							Documentation.Add(documentationContentElementVar);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Writes this layout into an element of type "Layout". The element is cleared, only
		/// explicitly set non-null settings become attributes, and present sections are written as
		/// "attributes", "tabs", "grid" and "documentation"/"content" children in that order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (element.Type != "Layout")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Layout"));
			}
			// Clears the target first, so children from a previous save do not pile up.
			element.Initialize();
			// The serializing marker is set silently for the whole write and reset silently at the
			// end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "platform", m_Platform, m_IsPlatformDefault);
			SaveAttribute(element, "orientation", m_Orientation, m_IsOrientationDefault);
			SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
			// Maximized is a bool, so the null test in SaveAttribute never skips it; only its
			// default flag does.
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			SaveAttribute(element, "attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
			SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
			SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
			SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			if (m_Attributes != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("attributes");
				m_Attributes.SaveTo(childElement);
			}
			if (m_Tabs != null)
			{
				PatternInstanceElement childElement2 = element.Children.AddNewElement("tabs");
				m_Tabs.SaveTo(childElement2);
			}
			if (m_Grid != null)
			{
				PatternInstanceElement childElement3 = element.Children.AddNewElement("grid");
				m_Grid.SaveTo(childElement3);
			}
			if (m_Documentation != null)
			{
				// The documentation element is created only when there is content, so an empty
				// documentation leaves no child. The loop then looks it up by name once per
				// content item.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContentElementVar in Documentation)
				{
					PatternInstanceElement childElement4 = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElementVar.SaveTo(childElement4);
				}
			}
			// Taken after writing, so it reflects the element this layout was just saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes one attribute only when it was set explicitly and is not null; otherwise the
		/// freshly initialized element keeps no value for it. For example, setting Platform to null
		/// clears its flag but still writes nothing.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Deep copy made through the public setters, so every copied setting is marked non-default
		/// in the clone even if it was default here. As a result, SaveTo on the clone writes every
		/// non-null value. Sections and documentation contents are cloned and attached to the
		/// clone. Parent, element name and internal path are not copied.
		/// </summary>
		public SyriVia.Patterns.PXParameterRequest.LayoutElement Clone()
		{
			SyriVia.Patterns.PXParameterRequest.LayoutElement result_clone = new SyriVia.Patterns.PXParameterRequest.LayoutElement();
			result_clone.Platform = Platform;
			result_clone.Orientation = Orientation;
			result_clone.RowColumnsDependant = RowColumnsDependant;
			result_clone.Maximized = Maximized;
			result_clone.ThemeClass = ThemeClass;
			result_clone.AttributeThemeClass = AttributeThemeClass;
			result_clone.AttributeCellThemeClass = AttributeCellThemeClass;
			result_clone.LabelThemeClass = LabelThemeClass;
			result_clone.LabelCellThemeClass = LabelCellThemeClass;
			result_clone.DescriptionPosition = DescriptionPosition;
			if (Attributes != null)
			{
				result_clone.Attributes = Attributes.Clone();
			}
			if (Tabs != null)
			{
				result_clone.Tabs = Tabs.Clone();
			}
			if (Grid != null)
			{
				result_clone.Grid = Grid.Clone();
			}
			foreach (DocumentationContentElement documentationcontentelement_element in Documentation)
			{
				result_clone.Documentation.Add(documentationcontentelement_element.Clone());
			}
			return result_clone;
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// Resolves a list of path segments relative to this layout and consumes the caller's list
		/// as it goes. An empty list means this layout. The first segment is split by
		/// ParseChildPath into a name and an index; attributes, tabs and grid hand the rest of the
		/// path to that section, or return null if it is absent. Any other name throws
		/// PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string nextChildName;
			int nextChildIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out nextChildName, out nextChildIndex);
			path.RemoveAt(0);
			switch (nextChildName)
			{
				case "attributes":
					if (Attributes != null)
					{
						return Attributes.GetElement(path);
					}
					return null;
				case "tabs":
					if (Tabs != null)
					{
						return Tabs.GetElement(path);
					}
					return null;
				case "grid":
					if (Grid != null)
					{
						return Grid.GetElement(path);
					}
					return null;
				// "documentation" alone returns the collection. Otherwise the next segment must be
				// "content" with an index inside the list, so an index of 2 with two contents
				// yields null.
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string nextChildName2;
					int nextChildIndex2;
					PXParameterRequestInstance.ParseChildPath(path[0], out nextChildName2, out nextChildIndex2);
					if (nextChildName2 != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nextChildName + "/" + nextChildName2, GetType()));
					}
					path.RemoveAt(0);
					if ((Documentation != null) && (nextChildIndex2 >= 0) && (nextChildIndex2 < Documentation.Count))
					{
						return Documentation[nextChildIndex2].GetElement(path);
					}
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nextChildName, GetType()));
		}
		/// <summary>
		/// A null argument formats as empty, so a layout with Platform null and Orientation
		/// "Portrait" shows " Portrait Layout".
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0} {1} Layout", Platform, Orientation);
		}
	}
}
