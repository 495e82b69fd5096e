/*
 * Holds the settings of one "Embedded" pattern instance element (a name, a referenced
 * knowledge-base object, border, scrollbar, condition, title and height strings, optional
 * parameters and documentation items) and moves them to and from a PatternInstanceElement. Each
 * setting pairs a value with an "is default" flag: Initialize sets defaults, public setters clear
 * the flag, LoadFrom reads both from attributes, and SaveTo writes only non-default, non-null
 * values. The referenced object is kept as a KBObjectReference and resolved lazily against
 * Instance.Model, reached through Parent. GetElement walks a child path to this element, its
 * parameters or one documentation item.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class EmbeddedElement : IPXComposerInstanceElement
	{
		/// <summary>
		/// Name of the element this was loaded from; stays "&lt;Unknown&gt;" until LoadFrom runs.
		/// </summary>
		protected string m_ElementName;
		private string m_Name;
		private bool m_IsNameDefault;
		/// <summary>
		/// Together with the reference and name below, this forms a cache: the reference is what
		/// gets saved, while the object and its name are filled from it on demand.
		/// </summary>
		private KBObject m_GxObject;
		private KBObjectReference m_GxObjectReference;
		private string m_GxObjectName;
		private bool m_IsGxObjectDefault;
		private string m_BorderStyle;
		private bool m_IsBorderStyleDefault;
		private string m_ScrollBars;
		private bool m_IsScrollBarsDefault;
		private string m_Condition;
		private bool m_IsConditionDefault;
		private string m_Title;
		private bool m_IsTitleDefault;
		private string m_Height;
		private bool m_IsHeightDefault;
		private ParametersElement m_Parameters;
		private DocumentationElement m_Documentation;
		private IPXComposerInstanceElement m_Parent;
		private string m_InternalPath;

		public EmbeddedElement()
		{
			Initialize();
		}
		/// <summary>
		/// Resets every field and replaces Documentation with a new empty collection owned by this
		/// element, so calling it again discards earlier values and documentation items.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Name = "";
			m_IsNameDefault= true;
			m_GxObject = null;
			m_GxObjectReference = null;
			m_GxObjectName = null;
			m_IsGxObjectDefault= true;
			m_BorderStyle = "None";
			m_IsBorderStyleDefault= true;
			m_ScrollBars = "Automatic";
			m_IsScrollBarsDefault= true;
			m_Condition = "";
			m_IsConditionDefault= true;
			m_Title = "";
			m_IsTitleDefault= true;
			m_Height = "";
			m_IsHeightDefault= true;
			m_Parameters = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Delegates to Parent, so Parent must be assigned before this or anything that uses the
		/// model is read.
		/// </summary>
		public PXComposerInstance Instance { get { return Parent.Instance; } }

		public IPXComposerInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent { get { return Parent; } }

		internal string ElementName { get { return m_ElementName; } }

		public string Name
		{
			get { return m_Name; }
			// Any assignment, even of the current value, marks the property non-default, so SaveTo
			// will write it; the other string setters follow the same rule.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public KBObject GxObject
		{
			get
			{
				// After LoadFrom only the reference is known; the object is fetched from the model
				// on first read and cached.
				if (m_GxObject == null
					&& m_GxObjectReference != null)
				{
					m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
				}
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				// The reference and name are kept in step with the object; assigning null clears
				// all three but still marks the property non-default.
				m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;
				m_GxObjectName = (value != null) ? value.Name : null;
				m_IsGxObjectDefault = false;
			}
		}

		public string GxObjectName
		{
			get
			{
				// The setter fills this name directly; after LoadFrom it is looked up once from
				// the reference and then cached.
				if (m_GxObjectName == null
						&& m_GxObjectReference != null)
				{
					m_GxObjectName = m_GxObjectReference.GetName(Instance.Model);
				}
				return m_GxObjectName;
			}
		}

		public string BorderStyle
		{
			get { return m_BorderStyle; }
			set
			{
				m_BorderStyle = value;
				m_IsBorderStyleDefault = false;
			}
		}

		public string ScrollBars
		{
			get { return m_ScrollBars; }
			set
			{
				m_ScrollBars = value;
				m_IsScrollBarsDefault = false;
			}
		}

		public string Condition
		{
			get { return m_Condition; }
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}

		public string Title
		{
			get { return m_Title; }
			set
			{
				m_Title = value;
				m_IsTitleDefault = false;
			}
		}

		public string Height
		{
			get { return m_Height; }
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			set
			{
				m_Parameters = value;
				// Takes ownership of the assigned parameters by making this element their parent.
				m_Parameters.Parent = this;
			}
		}

		public DocumentationElement Documentation { get { return m_Documentation; } }

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement e= new DocumentationContentElement();
			m_Documentation.Add(e);
			return e;
		}

		/// <summary>
		/// Allowed string values; the defaults set in Initialize are None and Automatic.
		/// </summary>
		public static class BorderStyleValue
		{
			public const string _3D= "3D";
			public const string None= "None";
		}

		public static class ScrollBarsValue
		{
			public const string Automatic= "Automatic";
			public const string No= "No";
			public const string Yes= "Yes";
		}


		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "Embedded")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
																GetType().FullName, "Embedded"));

			// Values from any earlier load are cleared before the attributes are read.
			Initialize();
			m_ElementName = element.Name;

			m_Name = element.Attributes.GetPropertyValue<String>("name");

			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			// Only the reference is read here; the object and its name stay null until GxObject or
			// GxObjectName resolves them.
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");

			// The default flag is read under the key "gxObject" while the value comes from
			// "gxObjectReference".
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_BorderStyle = element.Attributes.GetPropertyValue<String>("borderStyle");

			m_IsBorderStyleDefault = element.Attributes.IsPropertyDefault("borderStyle");
			m_ScrollBars = element.Attributes.GetPropertyValue<String>("scrollBars");

			m_IsScrollBarsDefault = element.Attributes.IsPropertyDefault("scrollBars");
			m_Condition = element.Attributes.GetPropertyValue<String>("condition");

			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_Title = element.Attributes.GetPropertyValue<String>("title");

			m_IsTitleDefault = element.Attributes.IsPropertyDefault("title");
			m_Height = element.Attributes.GetPropertyValue<String>("height");

			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

			ParametersElement parameters= null;
			DocumentationContentElement documentationContent= null;

			// Children other than "parameters" and "documentation" are ignored; a second
			// "parameters" child replaces the first.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
				case "parameters":
					parameters= new ParametersElement();
					parameters.LoadFrom(child);
					Parameters= parameters;
					break;
				case "documentation":
					// Every subchild of the documentation node becomes one content item, whatever
					// its name.
					foreach (PatternInstanceElement subchild in child.Children)
					{
						documentationContent= new DocumentationContentElement();
						documentationContent.LoadFrom(subchild);
						Documentation.Add(documentationContent);
					}
					break;
				}
			}

		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "Embedded")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
																GetType().FullName, "Embedded"));

			// The target is cleared first, so only the attributes and children written below
			// remain in it.
			element.Initialize();
			// This flag is set silently for the duration of the writes and reset at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "borderStyle", m_BorderStyle, m_IsBorderStyleDefault);
			SaveAttribute(element, "scrollBars", m_ScrollBars, m_IsScrollBarsDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "title", m_Title, m_IsTitleDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);

			if (m_Parameters != null)
			{
				PatternInstanceElement subelement= element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(subelement);
			}

			if (m_Documentation != null)
			{
				// The documentation node is created only when there are items; the loop then finds
				// it by name, and with no items the loop does not run.
				if (m_Documentation.Count != 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in Documentation)
				{
					var contentElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(contentElement);
				}
			}

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// A value is written only when it was explicitly set and is non-null; for example a Title
		/// left at its default "" is skipped, while a Title set to "Orders" is stored under
		/// "title".
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault )
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies through the public setters, so every property of the clone is marked non-default
		/// and will be saved. Reading GxObject may resolve the reference through Parent. Parent,
		/// ElementName and InternalPath are not copied.
		/// </summary>
		public EmbeddedElement Clone()
		{
			EmbeddedElement clone= new EmbeddedElement();

			clone.Name= Name;
			clone.GxObject= GxObject;
			clone.BorderStyle= BorderStyle;
			clone.ScrollBars= ScrollBars;
			clone.Condition= Condition;
			clone.Title= Title;
			clone.Height= Height;
			if (Parameters != null)
			{
				clone.Parameters= Parameters.Clone();
			}
			foreach (var item in Documentation)
			{
				clone.Documentation.Add(item.Clone());
			}

			return clone;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the path: leading segments are removed from the caller's list as they are
		/// matched, and an empty path returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string element;
			int index;

			PXComposerInstance.ParseChildPath(path[0], out element, out index);
			path.RemoveAt(0);

			switch (element)
			{
			case "parameters":
				if (Parameters != null)
					return Parameters.GetElement(path);
				return null;
			// For example, a path of two segments whose second parses to "content" with index 1
			// and a collection of three items removes both segments and passes the remainder to
			// item 1; an index outside 0 to Count-1 returns null.
			case "documentation":
				if (path.Count == 0)
					return Documentation;

				string childname;
				int childindex;

				PXComposerInstance.ParseChildPath(path[0], out childname, out childindex);

				if (childname != "content")
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", element + "/" + childname, GetType()));
				path.RemoveAt(0);

				if (Documentation != null
					&& childindex >= 0 && childindex < Documentation.Count)
					return Documentation[childindex].GetElement(path);
				return null;
			}

			// Any first segment other than "parameters" or "documentation" throws.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", element, GetType()));
		}

		public override string ToString()
		{
			return "Embedded";
		}
	}
}
