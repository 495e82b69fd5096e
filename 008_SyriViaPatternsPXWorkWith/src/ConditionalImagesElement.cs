using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework.References;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
	#region ConditionalImages
	/// <summary>
	/// Holds the conditional images and the documentation content. It owns both collections and
	/// sets the parent of every image added.
	/// </summary>
	public class ConditionalImagesElement:IPXWorkWithInstanceElement
	{
		#region Variables

		private BaseCollection<ConditionalImageElement> m_ConditionalImages;
		private DocumentationElement m_Documentation;
		private ActionElement m_Parent;
		private string m_InternalPath;

		#endregion
		#region Constructors

		public ConditionalImagesElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_ConditionalImages = new BaseCollection<ConditionalImageElement>();
			// The handler sets each added image's Parent to this collection. LoadFrom
			// and Clone both add through the collection, so every child gets attached.
			m_ConditionalImages.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionalImageElement>>(ConditionalImages_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion
		#region Properties

		public PXWorkWithInstance Instance
		{
			get { return Parent.Instance; }
		}

		public ActionElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}
		
		public IBaseCollection<ConditionalImageElement> ConditionalImages
		{
			get { return m_ConditionalImages; }
		}
		
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		private void ConditionalImages_ItemAdded(object sender, CollectionItemEventArgs<ConditionalImageElement> e)
		{
			e.Data.Parent = this;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion
		#region Element Management

		internal void LoadFrom(PatternInstanceElement element)
		{
			//--- InternalPath------

			this.InternalPath = element.InternalPath;


			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ConditionalImages") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ConditionalImages"));

			// Builds fresh collections and resets every field. Reloading therefore discards
			// earlier children and values. InternalPath, set above, is not touched by Initialize.
			this.Initialize();



			// Load conditionalImages
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "conditionalImage":
					{
						ConditionalImageElement conditionalImage = new ConditionalImageElement();
						conditionalImage.LoadFrom(childElement);
						ConditionalImages.Add(conditionalImage);
					}
					break;
					case "documentation":
					{
						// Every child of the documentation node is loaded as documentation
						// content, whatever its name.
						foreach (PatternInstanceElement documentationElement in childElement.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(documentationElement);
							Documentation.Add(documentationContent);
						}
					}
					break;
				}
			}



		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ConditionalImages") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ConditionalImages"));

			element.Initialize();



			// Save conditionalImages
			if (m_ConditionalImages != null)
			{
				foreach (ConditionalImageElement conditionalImage in this.ConditionalImages)
				{
					PatternInstanceElement conditionalImageElement = element.Children.AddNewElement("conditionalImage");
					conditionalImage.SaveTo(conditionalImageElement);
				}
			}

			#region ----------- Documentation -------------
			if (m_Documentation != null)
			{

				// The container node is added only when there is content. The loop below runs only
				// in that case, so the Children["documentation"] lookup always finds the node just
				// added.
				if (m_Documentation.Count > 0)
				{
					PatternInstanceElement documentationElement = element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					PatternInstanceElement element_documentationContent = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(element_documentationContent);
				}
			}
			#endregion


			// Records the path of the node just written, so later lookups by path match the saved
			// tree.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		#endregion
		#region Clone

		public ConditionalImagesElement Clone()
		{
			// The clone gets no Parent of its own. The children added below receive the clone as
			// parent through the ItemAdded handler.
			ConditionalImagesElement clone = new ConditionalImagesElement();
			foreach (ConditionalImageElement conditionalImage in this.ConditionalImages)
			{
				clone.ConditionalImages.Add(conditionalImage.Clone());
			}

			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				clone.Documentation.Add(documentationContent.Clone());
			}
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion
		#region Child Management

		/// <summary>
		/// Path segments are consumed from the front of the caller's list, so that list is
		/// modified. An empty path means this element. A known child name with an index out of
		/// range returns null, while an unknown name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childElementName;
			int childIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childIndex);
			path.RemoveAt(0);

			switch (childElementName)
			{
				case "conditionalImage":
					{
						if (this.ConditionalImages != null && childIndex >= 0 && childIndex < this.ConditionalImages.Count)
						{
							return this.ConditionalImages[childIndex].GetElement(path);
						}
						return null;
					}
				case "documentation":
					{
						// "documentation" on its own yields the whole collection. A further
						// segment must be "content", followed by an index into that collection.
						if (path.Count == 0)
						{
							return Documentation;
						}
						string subChildElementName;
						int subChildIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out subChildElementName, out subChildIndex);
						if (subChildElementName != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childElementName + @"/" + subChildElementName, GetType()));
						}
						path.RemoveAt(0);
						if (this.Documentation != null && subChildIndex >= 0 && subChildIndex < this.Documentation.Count)
						{
							return this.Documentation[subChildIndex].GetElement(path);
						}
						else return null;
					}
				default:
					break;
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}
		#endregion
		#region Misc

		public override string ToString()
		{
			return "Conditional Images";
		}
		#endregion
	}
	#endregion

	#region ConditionalImage
	/// <summary>
	/// One image paired with the condition under which it is shown. The image is stored as a KB
	/// object reference and resolved on demand.
	/// </summary>
	public class ConditionalImageElement : IPXWorkWithInstanceElement
	{
		#region Variables

		private Artech.Genexus.Common.Objects.Image m_Image;
		private KBObjectReference m_ImageReference;
		private bool m_IsImageDefault;
		private string m_Condition;
		private bool m_IsConditionDefault;
		private ConditionalImagesElement m_Parent;
		private string m_InternalPath;

		#endregion
		#region Constructors

		public ConditionalImageElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_Image = null;
			m_ImageReference = null;
			m_IsImageDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
		}

		#endregion
		#region Properties

		public PXWorkWithInstance Instance
		{
			get { return this.Parent.Instance; }
		}

		public ConditionalImagesElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		public Artech.Genexus.Common.Objects.Image Image
		{
			get
			{
				// Resolves the image from its reference once and caches it. This walks up through
				// Parent to Instance, so the element must be attached to an instance whenever only
				// the reference is known.
				if (m_Image == null && m_ImageReference != null)
				{
					m_Image = (Artech.Genexus.Common.Objects.Image)m_ImageReference.GetKBObject(this.Instance.Model);
				}
				return m_Image;
			}
			set
			{
				m_Image = value;
				// Keeps the reference in step with the image, because SaveTo writes only the
				// reference. Assigning null clears both.
				m_ImageReference = (value != null ? new KBObjectReference(value) : null);
				m_IsImageDefault = false;
			}
		}

		public string ImageName
		{
			get { return Image == null ? null : Image.Name; }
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

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion
		#region Element Management

		internal void LoadFrom(PatternInstanceElement element)
		{
			//--- InternalPath------

			this.InternalPath = element.InternalPath;


			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ConditionalImage") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ConditionalImage"));

			this.Initialize();



			// Only the reference is read here. The Image object itself is resolved later, on first
			// use, by the Image getter.
			m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("image");
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ConditionalImage") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ConditionalImage"));

			element.Initialize();


			// The flag is set before the attribute writes and reset at the end of SaveTo, after
			// them.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);

			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion
		#region Clone

		public ConditionalImageElement Clone()
		{
			ConditionalImageElement clone = new ConditionalImageElement();
			// Goes through the Image getter, so an unresolved reference is looked up in the
			// source's model before it is copied. The setters mark Image and Condition as
			// explicitly set in the clone, even where the source left them at default.
			clone.Image = this.Image;
			clone.Condition = this.Condition;
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion
		#region Child Management

		/// <summary>
		/// This element has no children. An empty path returns this element, and any remaining
		/// segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string elementName = path[0];

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}
		#endregion
		#region Misc

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Image ({0})", this.ImageName);
		}
		#endregion
	}
	#endregion
}
