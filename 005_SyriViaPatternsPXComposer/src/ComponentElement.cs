using System;
using System.Collections.Generic;
using System.ComponentModel;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.UITypeEditors;
using Artech.Architecture.Common.Objects;
using Artech.Package;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Element that represents a component nested in a level.
	/// </summary>
	[PXComposerInstanceElement("Component",
		typeof(PackageResourcesCompiler),
		"PXComposerDefinition/PXComposerDefinitionBase/PXResources/PXComposerInstanceElementVariantsSchema/ComponentElementSchema/component",
		typeof(Artech.Resources.Resources))]
	public class ComponentElement : IPXComposerInstanceElement
	{
		// -------------------- Constructor and fields --------------------

		/// <summary>
		/// Constructor.
		/// </summary>
		public ComponentElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes this element's attributes
		/// (default values and serialization status).
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_GxObject = null;
			m_GxObjectReference = null;
			// Every default flag starts true, so a fresh element writes no attributes until a
			// setter runs.
			m_IsGxObjectDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_Title = "";
			m_IsTitleDefault = true;
			m_Height = "";
			m_IsHeightDefault = true;
			m_Parameters = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		// -------------------- Element access properties ----------

		/// <summary>
		/// Gets the parent PXComposerInstance.
		/// </summary>
		public PXComposerInstance Instance
		{
			// This fails when the element has no parent.
			get { return Parent.Instance; }
		}

		/// <summary>
		/// Gets/sets the parent element of this element.
		/// </summary>
		public IPXComposerInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Gets the parent element of this element, as an IPXComposerInstanceElement.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Gets this element's name.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Gets/sets the 'GxObject' property on this element.
		/// </summary>
		[Editor(typeof(KBObjectDropDownEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("GxObject")]
		[Category("Structural")]
		public KBObject GxObject
		{
			get
			{
				// Resolves the stored reference through the instance model on first read and
				// caches it. This needs a parent, because Instance goes through Parent.
				if (m_GxObject == null && m_GxObjectReference != null)
				{
					m_GxObject = m_GxObjectReference.GetKBObject(this.Instance.Model);
				}
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				// Keeps the reference in step with the object, since SaveTo writes the reference
				// and not the object. Setting null clears both but still marks the value as
				// non-default.
				m_GxObjectReference = value != null ? new KBObjectReference(value) : null;
				m_IsGxObjectDefault = false;
			}
		}

		/// <summary>
		/// Gets the name of the current GxObject, if any.
		/// </summary>
		[View(Visible=false)]
		public string GxObjectName
		{
			get { return GxObject != null ? GxObject.Name : null; }
		}

		/// <summary>
		/// Gets/sets the 'Condition' property on this element.
		/// </summary>
		[Editor("StringEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Condition")]
		[Category("Structural")]
		public string Condition
		{
			get { return m_Condition; }
			set { m_Condition = value; m_IsConditionDefault = false; }
		}

		/// <summary>
		/// Gets/sets the 'Title' property on this element.
		/// </summary>
		[Editor("StringEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Title")]
		[Category("Structural")]
		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; m_IsTitleDefault = false; }
		}

		/// <summary>
		/// Gets/sets the 'Height' property on this element.
		/// </summary>
		[Editor("StringEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Height")]
		[Category("Structural")]
		public string Height
		{
			get { return m_Height; }
			set { m_Height = value; m_IsHeightDefault = false; }
		}

		/// <summary>
		/// Gets/sets the child parameters compartment element.
		/// </summary>
		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			// This also makes this element the parent of the assigned compartment. The value is
			// dereferenced, so it must not be null.
			set { m_Parameters = value; m_Parameters.Parent = this; }
		}

		/// <summary>
		/// Gets the documentation element.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		// -------------------- Element processing methods ----------

		/// <summary>
		/// Adds a new documentation content.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newContent = new DocumentationContentElement();
			m_Documentation.Add(newContent);
			return newContent;
		}

		/// <summary>
		/// Gets/sets the internal path of the element.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		// -------------------- Serialization methods ---------------
		
		/// <summary>
		/// Loads this element from the specified PXComposer instance element.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
					throw new ArgumentNullException("element");
			if (element.Type != "Component")
					throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Component"));

			this.InternalPath = element.InternalPath;

			// Initialize clears the cached object, so the next read of GxObject resolves it again
			// from the loaded reference.
			Initialize();

			m_ElementName = element.Name;
			
			// Each value is read together with its default flag. An attribute left at its default
			// in the node stays default here and is not written back on the next save.
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_Title = element.Attributes.GetPropertyValue<string>("title");
			m_IsTitleDefault = element.Attributes.IsPropertyDefault("title");
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "parameters":
					{
						ParametersElement newElement = new ParametersElement();
						newElement.LoadFrom(childElement);
						// If more than one "parameters" node is present, each replaces the one
						// before and only the last is kept.
						this.Parameters = newElement;
						break;
					}
					case "documentation":
					{
						foreach (PatternInstanceElement childChildElement in childElement.Children)
						{
							DocumentationContentElement newChildElement = new DocumentationContentElement();
							newChildElement.LoadFrom(childChildElement);
							this.Documentation.Add(newChildElement);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Saves this item to the specified PatternInstanceElement.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Component")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Component"));
			
			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			#region Serialize attributes

			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "title", m_Title, m_IsTitleDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);

			#endregion
			
			#region Serialize children

			if (m_Parameters != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(childElement);
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// The documentation node is added only when there is content. The lookup by
					// name in the loop below runs only in that case, so it always finds the node
					// just added.
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement childItem in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					childItem.SaveTo(childElement);
				}
			}

			#endregion

			#region Manage internal path (save)

			// The path is taken after the children are written, so this element tracks the node it
			// was last saved to.
			this.InternalPath = element.InternalPath;

			#endregion

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Saves an attribute to the model element if it's not the default value for the attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A value is written only if it is both non-default and non-null, so the node carries
			// only values that were explicitly set.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		// -------------------- Clone method ------------------------

		/// <summary>
		/// Creates a new ComponentElement, identical to this element, but which
		/// does not belong to any PXComposerInstance.
		/// </summary>
		public ComponentElement Clone()
		{
			ComponentElement newElement = new ComponentElement();
			
			// Assigning through the setters clears every default flag on the copy, so the copy
			// saves each non-null value, including ones this element left at their defaults. When
			// the object is not yet resolved, reading GxObject needs this element to have a
			// parent.
			newElement.GxObject = this.GxObject;
			
			newElement.Condition = this.Condition;
			
			newElement.Title = this.Title;
			
			newElement.Height = this.Height;
			
			if (this.Parameters != null)
			{
				newElement.Parameters = this.Parameters.Clone();
			}
			
			foreach (DocumentationContentElement content in Documentation)
            {
				newElement.Documentation.Add(content.Clone());
            }

			return newElement;
		}

		/// <summary>
		/// Creates a new ComponentElement, identical to this element, but which
		/// does not belong to any PXComposerInstance.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		// -------------------- ViewModel integration --------------------

		internal object GetElement(List<string> path)
		{
			// This consumes the path: each level removes the segment it handles, so the caller's
			// list is changed. An empty path resolves to this element.
			if (path.Count == 0)
				return this;

			string type;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);
			switch (type)
			{
				case "parameters":
					// "parameters" takes no index. The rest of the path goes straight to the
					// compartment, and null is returned when there is none.
					if (Parameters != null)
						return Parameters.GetElement(path);
					break;

				case "documentation":
					// "documentation" alone resolves to the whole collection. A further segment
					// must be of type "content" and picks one entry by index, and an index out of
					// range yields null.
					if (path.Count == 0)
						return Documentation;
					string subtype;
					int subindex;
					PXComposerInstance.ParseChildPath(path[0], out subtype, out subindex);
					if (subtype != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type + "/" + subtype, this.GetType()));
					path.RemoveAt(0);
					if (Documentation != null && subindex >= 0 && subindex < Documentation.Count)
						return Documentation[subindex].GetElement(path);
					break;

				default:
					// Only an unknown child type throws; a missing child yields null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, this.GetType()));
			}
			return null;
		}

		// -------------------- Other methods --------------------

		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		public override string ToString()
		{
			// Returns the fixed type name, not ElementName.
			return "Component";
		}

		// ------------------------ Private Fields ------------------------

		protected string m_ElementName;

		private KBObject m_GxObject = null;
		private KBObjectReference m_GxObjectReference;
		bool m_IsGxObjectDefault;
		
		private string m_Condition;
		bool m_IsConditionDefault;
		
		private string m_Title;
		bool m_IsTitleDefault;
		
		private string m_Height;
		bool m_IsHeightDefault;
		
		private ParametersElement m_Parameters = null;
		private DocumentationElement m_Documentation = null;
		private IPXComposerInstanceElement m_Parent = null;
		private string m_InternalPath = null;
	}
}
