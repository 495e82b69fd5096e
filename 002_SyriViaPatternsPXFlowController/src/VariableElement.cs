/*
 * Models one variable of a flow-controller pattern instance: its name, description, type source
 * (domain, attribute, SDT or external object), type details and documentation content. Every
 * property setter clears a matching default flag, and SaveTo writes only the attributes whose flag
 * is cleared and whose value is non-null, so untouched values stay out of the stored element.
 * Domain, attribute and external object are kept as KB references and resolved lazily through
 * Instance.Model, which goes through Parent, so that lookup needs the variable attached to a
 * level. LoadFrom and SaveTo map each field to a named attribute of a PatternInstanceElement, and
 * GetElement walks a path into the documentation content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class VariableElement : IPXFlowControllerInstanceElement
	{
		protected string m_ElementName;
		private string m_Name;
		/// <summary>
		/// Each m_Is...Default flag pairs with the field above it. True means the value was never
		/// set explicitly, or was loaded as a default, and SaveAttribute then leaves it out.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_DescriptionType;
		private bool m_IsDescriptionTypeDefault;
		private Domain m_Domain;
		/// <summary>
		/// Stored form of m_Domain. SaveTo writes this reference, while m_Domain is filled from it
		/// on first read.
		/// </summary>
		private KBObjectReference m_DomainReference;
		private bool m_IsDomainDefault;
		private Artech.Genexus.Common.Objects.Attribute m_BasedOn;
		private KBObjectReference m_BasedOnReference;
		private bool m_IsBasedOnDefault;
		private string m_SDT;
		private bool m_IsSDTDefault;
		private ExternalObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference;
		private bool m_IsExternalObjectDefault;
		private string m_DataType;
		private bool m_IsDataTypeDefault;
		private string m_Length;
		private bool m_IsLengthDefault;
		private string m_Decimals;
		private bool m_IsDecimalsDefault;
		private bool m_Signed;
		private bool m_IsSignedDefault;
		private bool m_Collection;
		private bool m_IsCollectionDefault;
		private string m_Dimension;
		private bool m_IsDimensionDefault;
		private string m_Rows;
		private bool m_IsRowsDefault;
		private string m_Columns;
		private bool m_IsColumnsDefault;
		private DocumentationElement m_Documentation;
		private LevelElement m_Parent;
		/// <summary>
		/// Path of the PatternInstanceElement this object was last loaded from or saved to.
		/// </summary>
		private string m_InternalPath;

		public VariableElement()
		{
			Initialize();
		}

		public VariableElement(string name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Resets every field to its start value and marks each one as default. It also replaces
		/// m_Documentation with a new empty collection, so a call, such as the one in LoadFrom,
		/// drops any documentation content held before. Parent and InternalPath are left as they
		/// are.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_DescriptionType = DescriptionTypeValue.Constant;
			m_IsDescriptionTypeDefault = true;
			m_Domain = null;
			m_DomainReference = null;
			m_IsDomainDefault = true;
			m_BasedOn = null;
			m_BasedOnReference = null;
			m_IsBasedOnDefault = true;
			m_SDT = null;
			m_IsSDTDefault = true;
			m_ExternalObject = null;
			m_ExternalObjectReference = null;
			m_IsExternalObjectDefault = true;
			m_DataType = DataTypeValue.Other;
			m_IsDataTypeDefault = true;
			m_Length = "";
			m_IsLengthDefault = true;
			m_Decimals = "";
			m_IsDecimalsDefault = true;
			m_Signed = false;
			m_IsSignedDefault = true;
			m_Collection = false;
			m_IsCollectionDefault = true;
			m_Dimension = DimensionValue.Scalar;
			m_IsDimensionDefault = true;
			m_Rows = "";
			m_IsRowsDefault = true;
			m_Columns = "";
			m_IsColumnsDefault = true;

			// The collection is parented to this variable and named 'documentation', the child
			// name that LoadFrom, SaveTo and GetElement look for.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXFlowControllerInstance Instance
		{
			get
			{
				// Reaches the instance through the parent level. With no Parent set, the cast
				// yields null and the member access throws NullReferenceException, which also
				// affects the lazy KB lookups below.
				return ((IPXFlowControllerInstanceElement)Parent).Instance;
			}
		}

		public LevelElement Parent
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
		/// Exposes the LevelElement parent through the general interface type.
		/// </summary>
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

#region Properties

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		public string DescriptionType
		{
			get
			{
				return m_DescriptionType;
			}
			set
			{
				m_DescriptionType = value;
				m_IsDescriptionTypeDefault = false;
			}
		}

		public Domain Domain
		{
			get
			{
				// The first read after a load resolves the stored reference against the instance
				// model and caches the object. Later reads return the cached object without
				// another lookup.
				if (m_Domain == null && m_DomainReference != null)
				{
					m_Domain = (Domain)m_DomainReference.GetKBObject(Instance.Model);
				}
				return m_Domain;
			}
			set
			{
				m_Domain = value;
				// Keeps the object and its reference in step. Null clears both, so SaveTo then
				// writes no domainReference.
				m_DomainReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsDomainDefault = false;
			}
		}

		public string DomainName
		{
			get
			{
				// Reading Domain here may trigger the model lookup described above.
				if (Domain == null) { return null; }
				return Domain.Name;
			}
		}

		public Artech.Genexus.Common.Objects.Attribute BasedOn
		{
			get
			{
				// Same lazy lookup as Domain, resolved from m_BasedOnReference on first read.
				if (m_BasedOn == null && m_BasedOnReference != null)
				{
					m_BasedOn = (Artech.Genexus.Common.Objects.Attribute)m_BasedOnReference.GetKBObject(Instance.Model);
				}
				return m_BasedOn;
			}
			set
			{
				m_BasedOn = value;
				m_BasedOnReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsBasedOnDefault = false;
			}
		}

		public string BasedOnName
		{
			get
			{
				if (BasedOn == null) { return null; }
				return BasedOn.Name;
			}
		}

		public string SDT
		{
			get
			{
				return m_SDT;
			}
			set
			{
				m_SDT = value;
				m_IsSDTDefault = false;
			}
		}

		public ExternalObject ExternalObject
		{
			get
			{
				// Same lazy lookup as Domain, resolved from m_ExternalObjectReference on first
				// read.
				if (m_ExternalObject == null && m_ExternalObjectReference != null)
				{
					m_ExternalObject = (ExternalObject)m_ExternalObjectReference.GetKBObject(Instance.Model);
				}
				return m_ExternalObject;
			}
			set
			{
				m_ExternalObject = value;
				m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsExternalObjectDefault = false;
			}
		}

		public string ExternalObjectName
		{
			get
			{
				if (ExternalObject == null) { return null; }
				return ExternalObject.Name;
			}
		}

		public string DataType
		{
			get
			{
				return m_DataType;
			}
			set
			{
				m_DataType = value;
				m_IsDataTypeDefault = false;
			}
		}

		public string Length
		{
			get
			{
				return m_Length;
			}
			set
			{
				m_Length = value;
				m_IsLengthDefault = false;
			}
		}

		public string Decimals
		{
			get
			{
				return m_Decimals;
			}
			set
			{
				m_Decimals = value;
				m_IsDecimalsDefault = false;
			}
		}

		public bool Signed
		{
			get
			{
				return m_Signed;
			}
			set
			{
				m_Signed = value;
				m_IsSignedDefault = false;
			}
		}

		public bool Collection
		{
			get
			{
				return m_Collection;
			}
			set
			{
				m_Collection = value;
				m_IsCollectionDefault = false;
			}
		}

		public string Dimension
		{
			get
			{
				return m_Dimension;
			}
			set
			{
				m_Dimension = value;
				m_IsDimensionDefault = false;
			}
		}

		public string Rows
		{
			get
			{
				return m_Rows;
			}
			set
			{
				m_Rows = value;
				m_IsRowsDefault = false;
			}
		}

		public string Columns
		{
			get
			{
				return m_Columns;
			}
			set
			{
				m_Columns = value;
				m_IsColumnsDefault = false;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Creates an empty content item, appends it to Documentation and returns it for the caller
		/// to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement item = new DocumentationContentElement();
			m_Documentation.Add(item);
			return item;
		}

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

#endregion

		/// <summary>
		/// Rebuilds this object from a stored element of type 'Variable'. After the type check,
		/// Initialize wipes the current state. Then each field takes its attribute value and its
		/// default flag from IsPropertyDefault.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Variable") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Variable")); }
			Initialize();

			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_DescriptionType = element.Attributes.GetPropertyValue<string>("descriptionType");
			m_IsDescriptionTypeDefault = element.Attributes.IsPropertyDefault("descriptionType");
			m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("domainReference");
			// The KB references come from the '...Reference' attributes, while the default flags
			// are read from the 'domain', 'basedOn' and 'externalObject' properties.
			m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");
			m_BasedOnReference = element.Attributes.GetPropertyValue<KBObjectReference>("basedOnReference");
			m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("basedOn");
			m_SDT = element.Attributes.GetPropertyValue<string>("SDT");
			m_IsSDTDefault = element.Attributes.IsPropertyDefault("SDT");
			m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
			m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");
			m_DataType = element.Attributes.GetPropertyValue<string>("dataType");
			m_IsDataTypeDefault = element.Attributes.IsPropertyDefault("dataType");
			m_Length = element.Attributes.GetPropertyValue<string>("length");
			m_IsLengthDefault = element.Attributes.IsPropertyDefault("length");
			m_Decimals = element.Attributes.GetPropertyValue<string>("decimals");
			m_IsDecimalsDefault = element.Attributes.IsPropertyDefault("decimals");
			m_Signed = element.Attributes.GetPropertyValue<bool>("signed");
			m_IsSignedDefault = element.Attributes.IsPropertyDefault("signed");
			m_Collection = element.Attributes.GetPropertyValue<bool>("collection");
			m_IsCollectionDefault = element.Attributes.IsPropertyDefault("collection");
			m_Dimension = element.Attributes.GetPropertyValue<string>("dimension");
			m_IsDimensionDefault = element.Attributes.IsPropertyDefault("dimension");
			m_Rows = element.Attributes.GetPropertyValue<string>("rows");
			m_IsRowsDefault = element.Attributes.IsPropertyDefault("rows");
			m_Columns = element.Attributes.GetPropertyValue<string>("columns");
			m_IsColumnsDefault = element.Attributes.IsPropertyDefault("columns");

			// Only children named 'documentation' are read, and each of their children becomes one
			// DocumentationContentElement. Other child names are ignored.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement i in child.Children)
						{
							DocumentationContentElement item = new DocumentationContentElement();
							item.LoadFrom(i);
							Documentation.Add(item);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this object into an element of type 'Variable'. The serializing flag is set
		/// silently before any attribute is written and reset silently at the end. Example: new
		/// VariableElement("x") saves only name = 'x', because every other default flag is still
		/// true and the documentation is empty.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Variable") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Variable")); }
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "descriptionType", m_DescriptionType, m_IsDescriptionTypeDefault);
			SaveAttribute(element, "domainReference", m_DomainReference, m_IsDomainDefault);
			SaveAttribute(element, "basedOnReference", m_BasedOnReference, m_IsBasedOnDefault);
			SaveAttribute(element, "SDT", m_SDT, m_IsSDTDefault);
			SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
			SaveAttribute(element, "dataType", m_DataType, m_IsDataTypeDefault);
			SaveAttribute(element, "length", m_Length, m_IsLengthDefault);
			SaveAttribute(element, "decimals", m_Decimals, m_IsDecimalsDefault);
			SaveAttribute(element, "signed", m_Signed, m_IsSignedDefault);
			SaveAttribute(element, "collection", m_Collection, m_IsCollectionDefault);
			SaveAttribute(element, "dimension", m_Dimension, m_IsDimensionDefault);
			SaveAttribute(element, "rows", m_Rows, m_IsRowsDefault);
			SaveAttribute(element, "columns", m_Columns, m_IsColumnsDefault);

			if (m_Documentation != null)
			{
				// The 'documentation' child is created only when there is content. The loop below
				// looks it up by name for each item, and it does not run when there is no content,
				// so no empty child is added.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in Documentation)
				{
					PatternInstanceElement newElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(newElement);
				}
			}

			// Records where this variable now lives, as LoadFrom does.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only if it was set explicitly and is non-null. False, zero-length or
		/// empty-string values that were set explicitly are still written.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies through the public setters, so every default flag in the copy becomes false.
		/// SaveTo on the copy therefore writes all non-null values, for example DataType
		/// '&lt;other&gt;', which the source would leave out. Domain, BasedOn and ExternalObject
		/// are read through their getters, which resolves references through this element's
		/// Instance. The copy has no Parent, and each documentation item is cloned.
		/// </summary>
		public VariableElement Clone()
		{
			VariableElement newElement = new VariableElement();
			newElement.Name = Name;
			newElement.Description = Description;
			newElement.DescriptionType = DescriptionType;
			newElement.Domain = Domain;
			newElement.BasedOn = BasedOn;
			newElement.SDT = SDT;
			newElement.ExternalObject = ExternalObject;
			newElement.DataType = DataType;
			newElement.Length = Length;
			newElement.Decimals = Decimals;
			newElement.Signed = Signed;
			newElement.Collection = Collection;
			newElement.Dimension = Dimension;
			newElement.Rows = Rows;
			newElement.Columns = Columns;
			foreach (DocumentationContentElement so_child in Documentation) { newElement.Documentation.Add(so_child.Clone()); }
			return newElement;
		}
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Walks a path of child segments and consumes the list, so the caller's list loses the
		/// segments read here. An empty path returns this, and 'documentation' alone returns the
		/// collection. A following segment must be named 'content': its index picks an item and the
		/// rest of the path is passed to it. An index outside 0..Count-1 returns null, and any
		/// other first segment throws PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) { return this; }

			string childName;
			int childIndex;
			PXFlowControllerInstance.ParseChildPath(path[0], out childName, out childIndex);
			// The segment is removed before branching, so nested calls see only what remains.
			path.RemoveAt(0);
			switch (childName)
			{
				case "documentation":
					{
						if (path.Count == 0) { return Documentation; }
						string _childName;
						int _childIndex;
						PXFlowControllerInstance.ParseChildPath(path[0], out _childName, out _childIndex);
						if (_childName != "content") { throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + _childName, this.GetType())); }
						path.RemoveAt(0);
						if ((Documentation != null) && (_childIndex >= 0) && (_childIndex < Documentation.Count)) { return Documentation[_childIndex].GetElement(path); } else { return null; }
					}
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}

		public override string ToString()
		{
			// String.Format turns a null Name into an empty string.
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}

		#region Static properties

		/// <summary>
		/// Allowed DataType strings. Other is the value Initialize sets.
		/// </summary>
		public static class DataTypeValue
		{
			public const string Other = "<other>";
			public const string Bitmap = "Bitmap";
			public const string Blob = "Blob";
			public const string Boolean = "Boolean";
			public const string Character = "Character";
			public const string Date = "Date";
			public const string DateTime = "DateTime";
			public const string LongVarchar = "Long Varchar";
			public const string Numeric = "Numeric";
			public const string VarChar = "VarChar";
		}

		/// <summary>
		/// Allowed DescriptionType strings. Constant is the value Initialize sets.
		/// </summary>
		public static class DescriptionTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}

		/// <summary>
		/// Allowed Dimension strings. Scalar is the value Initialize sets.
		/// </summary>
		public static class DimensionValue
		{
			public const string Matrix = "Matrix";
			public const string Scalar = "Scalar";
			public const string Vector = "Vector";
		}

		#endregion
	}
}
