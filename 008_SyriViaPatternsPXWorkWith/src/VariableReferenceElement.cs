/*
 * Holds the editable settings of one "VariableReference" pattern-instance element: name,
 * description and its type, field specifier, control name, visibility, read-only, extend,
 * description position and theme class. It also holds an optional control-info child and lists of
 * help paragraphs and documentation contents. Each scalar has a companion default flag, so an
 * untouched or source-default value is left out when saving. LoadFrom rebuilds the object from a
 * PatternInstanceElement, SaveTo writes the same shape back, and Clone copies it. GetElement
 * follows a list of path segments into the control info, a help paragraph or a documentation item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Framework;
using Artech.Common.Framework.Commands;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Element whose Parent is assigned by its container; Instance and child parents are reached
	/// through it.
	/// </summary>
	public class VariableReferenceElement : IPXWorkWithInstanceElement
	{
		protected string		m_ElementName;
		private string			m_Name;
		private bool			m_IsNameDefault;
		private string			m_Description;
		private bool			m_IsDescriptionDefault;
		private string			m_DescriptionType;
		private bool			m_IsDescriptionTypeDefault;
		private string			m_FieldSpecifier;
		private bool			m_IsFieldSpecifierDefault;
		private string			m_ControlName;
		private bool			m_IsControlNameDefault;
		/// <summary>
		/// Visible and ReadOnly are bools and Extend is an int, so they are never null. Once their
		/// default flag is cleared they are always written, even when the value is false or 0.
		/// </summary>
		private bool			m_Visible;
		private bool			m_IsVisibleDefault;
		private bool			m_ReadOnly;
		private bool			m_IsReadOnlyDefault;
		private int			m_Extend;
		private bool			m_IsExtendDefault;
		private string			m_DescriptionPosition;
		private bool			m_IsDescriptionPositionDefault;
		private string			m_ThemeClass;
		private bool			m_IsThemeClassDefault;
		/// <summary>
		/// Optional, unlike Help and Documentation, which Initialize always creates. Null means
		/// there is no "controlInfo" child.
		/// </summary>
		private ControlInfoElement	m_ControlInfo;
		private HelpElement		m_Help;
		private DocumentationElement		m_Documentation;
		private IPXWorkWithInstanceElement m_Parent;
		private string	m_InternalPath;
		
		// Constructor
		public VariableReferenceElement()
		{
			Initialize();
		}
		
		// Initialize
		public void Initialize()
		{
			// Every value is reset with its default flag set to true, and fresh help and
			// documentation lists are created with this element as their parent, so nothing from
			// before survives a reset.
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			// This initial value equals DescriptionTypeValue.Constant.
			m_DescriptionType = "Constant";
			m_IsDescriptionTypeDefault = true;
			m_FieldSpecifier = null;
			m_IsFieldSpecifierDefault = true;
			m_ControlName = "";
			m_IsControlNameDefault = true;
			m_Visible = true;
			m_IsVisibleDefault = true;
			m_ReadOnly = false;
			m_IsReadOnlyDefault = true;
			m_Extend = 0;
			m_IsExtendDefault = true;
			// This initial value equals DescriptionPositionValue.Default.
			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;
			m_ControlInfo = null;
			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		
		// Instance
		public PXWorkWithInstance Instance
		{
			// Walks the parent chain upward; on an element whose Parent is unset this throws
			// NullReferenceException.
			get { return Parent.Instance; }
		}
		
		// Parent
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		/// <summary>
		/// Explicit interface member that hands out the same Parent as the public property.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		
		// ElementName
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		// Name
		public string Name
		{
			get { return m_Name; }
			// Any assignment, including null, marks the value as explicitly set, so it can be
			// written on save if it is non-null.
			set { m_Name = value; m_IsNameDefault = false; }
		}
		
		// Description
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; m_IsDescriptionDefault = false; }
		}

		// DescriptionType
		public string DescriptionType
		{
			get { return m_DescriptionType; }
			set { m_DescriptionType = value; m_IsDescriptionTypeDefault = false; }
		}
		/// <summary>
		/// Named string values for DescriptionType. The property itself accepts any string and does
		/// not check it against these.
		/// </summary>
		public static class DescriptionTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		};

		// FieldSpecifier
		public string FieldSpecifier
		{
			get { return m_FieldSpecifier; }
			set { m_FieldSpecifier = value; m_IsFieldSpecifierDefault = false; }
		}

		// ControlName
		public string ControlName
		{
			get { return m_ControlName; }
			set { m_ControlName = value; m_IsControlNameDefault = false; }
		}

		// Visible
		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; m_IsVisibleDefault = false; }
		}

		// ReadOnly
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set { m_ReadOnly = value; m_IsReadOnlyDefault = false; }
		}

		// Extend
		public int Extend
		{
			get { return m_Extend; }
			set { m_Extend = value; m_IsExtendDefault = false; }
		}

		// DescriptionPosition
		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set { m_DescriptionPosition = value; m_IsDescriptionPositionDefault = false; }
		}
		/// <summary>
		/// Named string values for DescriptionPosition. The property itself accepts any string and
		/// does not check it against these.
		/// </summary>
		public static class DescriptionPositionValue
		{
			public const string Default = "<default>";
			public const string Left = "Left";
			public const string Top = "Top";
		};

		// ThemeClass
		public string ThemeClass
		{
			get { return m_ThemeClass; }
			set { m_ThemeClass = value; m_IsThemeClassDefault = false; }
		}
		
		// ControlInfo
		public ControlInfoElement ControlInfo
		{
			get { return m_ControlInfo; }
			// Besides storing the child, the setter makes this element its parent. LoadFrom and
			// Clone both assign through here.
			set { m_ControlInfo = value; m_ControlInfo.Parent = this; }
		}
		
		// Help
		public HelpElement Help
		{
			get { return m_Help; }
		}
		/// <summary>
		/// Appends an empty paragraph to the help list and returns it for the caller to fill in.
		/// </summary>
		public HelpParagraphElement AddHelpParagraph()
		{
			HelpParagraphElement helpParagraphElement = new HelpParagraphElement();
			m_Help.Add(helpParagraphElement);
			return helpParagraphElement;
		}
		
		// Documentation
		public DocumentationElement Documentation 
		{ 
			get { return m_Documentation; }
		}
		/// <summary>
		/// Appends an empty documentation content and returns it for the caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
		}

		// InternalPath
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set	{ m_InternalPath = value; }
		}

		// LoadFrom
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "VariableReference")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "VariableReference"));
			// Resetting first discards existing help paragraphs, documentation and control info,
			// so a second load does not accumulate children.
			this.Initialize();
			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_DescriptionType = element.Attributes.GetPropertyValue<string>("descriptionType");
			m_IsDescriptionTypeDefault = element.Attributes.IsPropertyDefault("descriptionType");
			m_FieldSpecifier = element.Attributes.GetPropertyValue<string>("fieldSpecifier");
			m_IsFieldSpecifierDefault = element.Attributes.IsPropertyDefault("fieldSpecifier");
			m_ControlName = element.Attributes.GetPropertyValue<string>("controlName");
			m_IsControlNameDefault = element.Attributes.IsPropertyDefault("controlName");
			// Each typed read pairs with IsPropertyDefault, so a value the source leaves at
			// default keeps its flag true and is not written back by SaveTo.
			m_Visible = element.Attributes.GetPropertyValue<bool>("visible");
			m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");
			m_ReadOnly = element.Attributes.GetPropertyValue<bool>("readOnly");
			m_IsReadOnlyDefault = element.Attributes.IsPropertyDefault("readOnly");
			m_Extend = element.Attributes.GetPropertyValue<int>("extend");
			m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Child nodes are matched by name. Unknown names are ignored, and a second
				// "controlInfo" replaces the first.
				switch (childElement.Name)
				{
				case "controlInfo":
				{
					ControlInfoElement controlInfoElement = new ControlInfoElement();
					controlInfoElement.LoadFrom(childElement);
					// Assigned through the property so the loaded child gets this element as its
					// Parent.
					ControlInfo = controlInfoElement;
					break;
				}
				case "help":
					// Paragraphs are appended in source order, which sets their index for
					// GetElement and their order on save.
					foreach (PatternInstanceElement subChildElement in childElement.Children)
					{
						HelpParagraphElement paragraphElement = new HelpParagraphElement();
						paragraphElement.LoadFrom(subChildElement);
						Help.Add(paragraphElement);
					}
					break;
				case "documentation":
					foreach (PatternInstanceElement subChildElement in childElement.Children)
					{
						DocumentationContentElement contentElement = new DocumentationContentElement();
						contentElement.LoadFrom(subChildElement);
						Documentation.Add(contentElement);
					}
					break;
				}
			}
		}
		
		// SaveTo
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "VariableReference")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "VariableReference"));
			// The target element is initialized before anything is written, and the serializing
			// marker brackets all the writes until it is reset at the end.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "descriptionType", m_DescriptionType, m_IsDescriptionTypeDefault);
			SaveAttribute(element, "fieldSpecifier", m_FieldSpecifier, m_IsFieldSpecifierDefault);
			SaveAttribute(element, "controlName", m_ControlName, m_IsControlNameDefault);
			// The bool and int values are boxed to object here, so the null check in SaveAttribute
			// never skips them.
			SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);
			SaveAttribute(element, "readOnly", m_ReadOnly, m_IsReadOnlyDefault);
			SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			if (m_ControlInfo != null)
			{
				// The "controlInfo" child is created only when a control info exists, and that
				// child object writes its own contents.
				PatternInstanceElement childElement = element.Children.AddNewElement("controlInfo");
				m_ControlInfo.SaveTo(childElement);
			}
			if (m_Help != null)
			{
				// The "help" group is added only when there are paragraphs; otherwise the loop
				// does not run, so Children["help"] is only looked up once it exists.
				if (m_Help.Count > 0)
				{
					element.Children.AddNewElement("help");
				}
				foreach (HelpParagraphElement helpParagraphElement in Help)
				{
					PatternInstanceElement helpParagraphElementElement = element.Children["help"].Children.AddNewElement("paragraph");
					helpParagraphElement.SaveTo(helpParagraphElementElement);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// Same pattern as help: no empty "documentation" node is created, and each
					// content item is written as a "content" child.
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement docContentElement in Documentation)
				{
					PatternInstanceElement docContentElementElement = element.Children["documentation"].Children.AddNewElement("content");
					docContentElement.SaveTo(docContentElementElement);
				}
			}
			// InternalPath is taken from the target element after writing, so it points at where
			// this object was last saved.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		// SaveAttribute
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A value is written only when it was explicitly set and is non-null. For example,
			// ThemeClass left at null writes nothing, while Visible set to true writes "visible"
			// even though true is also its initial value.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		// Clone
		public VariableReferenceElement Clone()
		{
			// Values are copied through the setters, so every default flag in the copy is false
			// and a save of the copy writes all non-null values. Parent, InternalPath and
			// ElementName are not carried over.
			VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
			variableReferenceElement.Name = this.Name;
			variableReferenceElement.Description = this.Description;
			variableReferenceElement.DescriptionType = this.DescriptionType;
			variableReferenceElement.FieldSpecifier = this.FieldSpecifier;
			variableReferenceElement.ControlName = this.ControlName;
			variableReferenceElement.Visible = this.Visible;
			variableReferenceElement.ReadOnly = this.ReadOnly;
			variableReferenceElement.Extend = this.Extend;
			variableReferenceElement.DescriptionPosition = this.DescriptionPosition;
			variableReferenceElement.ThemeClass = this.ThemeClass;
			if (this.ControlInfo != null)
			{
				// The control info is cloned, and assigning it through the property reparents the
				// copy to the new element.
				variableReferenceElement.ControlInfo = this.ControlInfo.Clone();
			}
			foreach (HelpParagraphElement helpParagraphElement in Help)
			{
				variableReferenceElement.Help.Add(helpParagraphElement.Clone());
			}
			foreach (DocumentationContentElement docContentElement in Documentation)
			{
				variableReferenceElement.Documentation.Add(docContentElement.Clone());
			}
			return variableReferenceElement;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		
		// GetElement
		internal object GetElement(List<string>	path)
		{
			// The caller's list is consumed as segments are resolved; an empty path returns this
			// element.
			if (path.Count == 0)
			{
				return this;
			}
			string firstChildName;
			int firstChildIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out firstChildName, out firstChildIndex);
			path.RemoveAt(0);
			switch (firstChildName)
			{
			case "controlInfo":
				// A "controlInfo" segment when no control info exists gives null rather than an
				// exception.
				if (this.ControlInfo != null)
				{
					return this.ControlInfo.GetElement(path);
				}
				return null;
			case "help":
			{
				if (path.Count == 0)
				{
					// A path ending at "help" returns the whole help list.
					return Help;
				}
				string nextChildName;
				int nextChildIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out nextChildName, out nextChildIndex);
				// Inside "help" the only valid child segment name is "paragraph"; any other name
				// throws with the combined name in the message.
				if (nextChildName != "paragraph")
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstChildName + "/" + nextChildName, this.GetType()));
				path.RemoveAt(0);
				// For example, with two paragraphs, a "paragraph" segment that parses to index 1
				// passes the remaining path to the second paragraph; index 2 returns null.
				if (Help != null && nextChildIndex >= 0 && nextChildIndex < Help.Count)
				{
					return Help[nextChildIndex].GetElement(path);
				}
				return null;
			}
			case "documentation":
			{
				if (path.Count == 0)
				{
					return Documentation;
				}
				string nextChildName;
				int nextChildIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out nextChildName, out nextChildIndex);
				// Same rule for documentation: only "content" is a valid child segment name, and
				// an out-of-range index yields null.
				if (nextChildName != "content")
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstChildName + "/" + nextChildName, this.GetType()));
				path.RemoveAt(0);
				if (Documentation != null && nextChildIndex >= 0 && nextChildIndex < Documentation.Count)
				{
					return Documentation[nextChildIndex].GetElement(path);
				}
				return null;
			}
			}
			// Reached for any first segment other than controlInfo, help or documentation.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstChildName, this.GetType()));
		}

		// ToString
		public override string  ToString()
		{
			// Shows only Name; a null Name formats as an empty string.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
		}
	}
}
