/*
 * Describes one variable definition and moves it to and from a pattern instance element of type
 * "Variable". The definition covers name, description, domain or based-on attribute, SDT, data
 * type, length, decimals, signed, collection, dimension, rows and columns. Each property has a
 * paired default flag that its setter clears and LoadFrom copies from the element. SaveTo writes
 * only attributes whose flag is cleared and whose value is non-null. Domain and BasedOn are stored
 * as KB object references and resolved lazily against the model of Instance, which is reached
 * through Parent. VariablesElement sets that Parent when the variable is added to it.
 */
using System;
using System.Globalization;

using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXSynchronization
{
	public class VariableElement : IPXSynchronizationInstanceElement
	{

		#region Internal vars

		protected string m_ElementName;

		#endregion Internal vars

		#region Internal vars

		private string m_Name;
		private bool m_IsNameDefault;

		private string m_Description;
		private bool m_IsDescriptionDefault;

		/// <summary>
		/// Cache of the resolved domain; it stays null until the getter resolves m_DomainReference
		/// or the setter assigns a domain.
		/// </summary>
		private Domain m_Domain;
		/// <summary>
		/// Persisted form of the domain: SaveTo and LoadFrom use this reference, never m_Domain.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_DomainReference;
		private bool m_IsDomainDefault;

		/// <summary>
		/// Cache of the resolved attribute, filled the same way as m_Domain.
		/// </summary>
		private Attribute m_BasedOn;
		/// <summary>
		/// Persisted form of the based-on attribute, written and read instead of the object.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_BasedOnReference;
		private bool m_IsBasedOnDefault;

		/// <summary>
		/// Starts as null rather than an empty string, and a null SDT is never written, even when
		/// marked as set.
		/// </summary>
		private string m_SDT;
		private bool m_IsSDTDefault;

		private string m_DataType;
		private bool m_IsDataTypeDefault;

		private string m_Length;
		private bool m_IsLengthDefault;

		private string m_Decimals;
		private bool m_IsDecimalsDefault;

		/// <summary>
		/// Booleans box to non-null values, so once marked as set they are always written, false
		/// included.
		/// </summary>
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

		/// <summary>
		/// Typed as the interface, so a variable can sit under any synchronization element.
		/// </summary>
		private IPXSynchronizationInstanceElement m_Parent;

		private string m_InternalPath;

		#endregion Internal vars

		#region Constructors

		public VariableElement()
		{
			this.Initialize();
		}

		public VariableElement(string name)
		{
			this.Initialize();

			this.Name = name;
		} // Constructors

		/// <summary>
		/// Initialize starts DataType at Other; the setter accepts any string, not only these.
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
		} // class DataTypeValue

		/// <summary>
		/// Initialize starts Dimension at Scalar.
		/// </summary>
		public static class DimensionValue
		{
			public const string Matrix = "Matrix";
			public const string Scalar = "Scalar";
			public const string Vector = "Vector";
		} // class DimensionValue

		#endregion Constructors

		#region Properties

		/// <summary>
		/// LoadFrom calls this before reading, so references and flags from a previous load do not
		/// linger.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Name = "";
			m_IsNameDefault = true;

			m_Description = "";
			m_IsDescriptionDefault = true;

			m_Domain = null;
			m_DomainReference = null;
			m_IsDomainDefault = true;

			m_BasedOn = null;
			m_BasedOnReference = null;
			m_IsBasedOnDefault = true;

			m_SDT = null;
			m_IsSDTDefault = true;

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
		}

		public PXSynchronizationInstance Instance
		{
			// Parent is already the interface type, so no cast is needed; the access fails while
			// Parent is null.
			get { return this.Parent.Instance; }
		}
		public IPXSynchronizationInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value;}
		}
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return this.Parent; }
		}
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		public string Description
		{
			get { return m_Description; }
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}
		public Domain Domain
		{
			get
			{
				// The reference is resolved once and cached. This needs Instance.Model, so reading
				// Domain on a loaded variable with no Parent fails.
				if ((m_Domain == null) && (m_DomainReference != null))
				{
					m_Domain = (Domain)m_DomainReference.GetKBObject(this.Instance.Model);
				}
				return m_Domain;
			}
			set
			{
				m_Domain = value;
				// Keeps the object and the reference in step. Assigning null clears both; the flag
				// becomes non-default, but SaveAttribute still writes nothing for null.
				m_DomainReference = (m_Domain != null) ? new Artech.Architecture.Common.Objects.KBObjectReference(m_Domain) : null;
				m_IsDomainDefault = false;
			}
		}
		public string DomainName
		{
			// Null when there is no domain; reading it can trigger resolution of the reference.
			get { return (this.Domain != null) ? this.Domain.Name : null; }
		}
		public Attribute BasedOn
		{
			get
			{
				if ((m_BasedOn == null) && (m_BasedOnReference != null))
				{
					m_BasedOn = (Attribute)m_BasedOnReference.GetKBObject(this.Instance.Model);
				}
				return m_BasedOn;
			}
			set
			{
				m_BasedOn = value;
				// Keeps the attribute and its reference in step, as the Domain setter does.
				m_BasedOnReference = (m_BasedOn != null) ? new Artech.Architecture.Common.Objects.KBObjectReference(m_BasedOn) : null;
				m_IsBasedOnDefault = false;
			}
		}
		public string BasedOnName
		{
			get { return (this.BasedOn != null) ? this.BasedOn.Name : null; }
		}
		public string SDT
		{
			get { return m_SDT; }
			set
			{
				m_SDT = value;
				m_IsSDTDefault = false;
			}
		}
		public string DataType
		{
			get { return m_DataType; }
			set
			{
				m_DataType = value;
				m_IsDataTypeDefault = false;
			}
		}
		public string Length
		{
			get { return m_Length; }
			set
			{
				m_Length = value;
				m_IsLengthDefault = false;
			}
		}
		public string Decimals
		{
			get { return m_Decimals; }
			set
			{
				m_Decimals = value;
				m_IsDecimalsDefault = false;
			}
		}
		public bool Signed
		{
			get { return m_Signed; }
			set
			{
				m_Signed = value;
				m_IsSignedDefault = false;
			}
		}
		public bool Collection
		{
			get { return m_Collection; }
			set
			{
				m_Collection = value;
				m_IsCollectionDefault = false;
			}
		}
		public string Dimension
		{
			get { return m_Dimension; }
			set
			{
				m_Dimension = value;
				m_IsDimensionDefault = false;
			}
		}
		public string Rows
		{
			get { return m_Rows; }
			set
			{
				m_Rows = value;
				m_IsRowsDefault = false;
			}
		}
		public string Columns
		{
			get { return m_Columns; }
			set
			{
				m_Columns = value;
				m_IsColumnsDefault = false;
			}
		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion Properties

		#region Methods

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null) { throw new ArgumentNullException("element"); }
			// Only elements of type "Variable" are accepted; others throw a
			// PatternInstanceException naming this class.
			if (element.Type != "Variable") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Variable")); }

			this.Initialize();

			m_ElementName = element.Name;

			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

			// Only references are read here; the objects come from the getters on first access.
			m_DomainReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("domainReference");
			m_IsDomainDefault = element.Attributes.IsPropertyDefault("domain");

			m_BasedOnReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("basedOnReference");
			m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("basedOn");

			m_SDT = element.Attributes.GetPropertyValue<string>("SDT");
			m_IsSDTDefault = element.Attributes.IsPropertyDefault("SDT");

			m_DataType = element.Attributes.GetPropertyValue<string>("dataType");
			m_IsDataTypeDefault = element.Attributes.IsPropertyDefault("dataType");

			m_Length = element.Attributes.GetPropertyValue<string>("length");
			m_IsLengthDefault = element.Attributes.IsPropertyDefault("length");

			m_Decimals = element.Attributes.GetPropertyValue<string>("decimals");
			m_IsDecimalsDefault = element.Attributes.IsPropertyDefault("decimals");

			// Signed and Collection are read as typed booleans, not strings.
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

		} // LoadFrom

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Variable") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Variable")); }

			// The target is cleared first so its attributes come only from this object; the silent
			// serializing marker brackets the writes.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			// References are written rather than objects. After Domain = d, SaveTo writes
			// "domainReference" pointing to d; after Domain = null, nothing is written.
			SaveAttribute(element, "domainReference", m_DomainReference, m_IsDomainDefault);
			SaveAttribute(element, "basedOnReference", m_BasedOnReference, m_IsBasedOnDefault);
			SaveAttribute(element, "SDT", m_SDT, m_IsSDTDefault);
			SaveAttribute(element, "dataType", m_DataType, m_IsDataTypeDefault);
			SaveAttribute(element, "length", m_Length, m_IsLengthDefault);
			SaveAttribute(element, "decimals", m_Decimals, m_IsDecimalsDefault);
			SaveAttribute(element, "signed", m_Signed, m_IsSignedDefault);
			SaveAttribute(element, "collection", m_Collection, m_IsCollectionDefault);
			SaveAttribute(element, "dimension", m_Dimension, m_IsDimensionDefault);
			SaveAttribute(element, "rows", m_Rows, m_IsRowsDefault);
			SaveAttribute(element, "columns", m_Columns, m_IsColumnsDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		} // SaveAttribute

		public VariableElement Clone()
		{
			// Copying through the setters marks every property as set on the clone, so the clone's
			// SaveTo writes all non-null values. Domain and BasedOn are read through their
			// getters, which resolve stored references and so need this variable's Parent to be
			// set.
			VariableElement clonedElement = new VariableElement();
			
			clonedElement.Name = this.Name;
			clonedElement.Description = this.Description;
			clonedElement.Domain = this.Domain;
			clonedElement.BasedOn = this.BasedOn;
			clonedElement.SDT = this.SDT;
			clonedElement.DataType = this.DataType;
			clonedElement.Length = this.Length;
			clonedElement.Decimals = this.Decimals;
			clonedElement.Signed = this.Signed;
			clonedElement.Collection = this.Collection;
			clonedElement.Dimension = this.Dimension;
			clonedElement.Rows = this.Rows;
			clonedElement.Columns = this.Columns;

			return clonedElement;
		} // Clone

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		} // Clone

		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childToLookFor = path[0];

			// A variable has no children, so any segment left in the path fails with an exception
			// naming the first one.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childToLookFor, this.GetType()));
		}

		public override string ToString()
		{
			// Shows only the Name, or an empty string for a new variable.
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}

		#endregion Methods

	} // Class VariableElement
} // Namespace
