using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// Represents the data of the "iterationProcedure" element of the pattern XML definition.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class IterationProcedureElement : IPXSynchronizationInstanceElement
	{
		#region Fields.
		
		/// <summary>
		/// Name of the element this object was loaded from; it stays "&lt;Unknown&gt;" until
		/// LoadFrom copies the real name.
		/// </summary>
		protected string m_ElementName; // The element name in the underlying XML document.
		
		private string  m_Name;
		/// <summary>
		/// Each Is...Default flag records whether the matching value was never set explicitly.
		/// SaveTo writes an attribute only when its flag is false.
		/// </summary>
		private bool    m_IsNameDefault;
		private bool    m_DateRangeFilter;
		private bool    m_IsDateRangeFilterDefault;
		private bool    m_CommunicationNodeCheck;
		private bool    m_IsCommunicationNodeCheckDefault;
		private bool    m_BaseTable;
		private bool    m_IsBaseTableDefault;
		
		/// <summary>
		/// Parameters, Codes and Variables are created in Initialize and are never replaced
		/// afterwards. Conditions starts as null and exists only once it is loaded, assigned or
		/// cloned.
		/// </summary>
		private ParametersElement       m_Parameters;
		private ExportConditionsElement m_Conditions;
		private ExportCodesElement      m_Codes;
		private VariablesElement        m_Variables;
		
		private ExportElement m_Parent; // The parent element of this element.
		
		/// <summary>
		/// Refreshed by every LoadFrom and SaveTo, so it follows the most recent pattern element
		/// this object was bound to.
		/// </summary>
		private string m_InternalPath; // The Iteration Procedure path of the corresponding pattern instance element.

		#endregion
		
		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public IterationProcedureElement()
		{
			// The constructor and LoadFrom share Initialize, so a loaded object starts from the
			// same defaults as a new one before attributes are read.
			Initialize();
		}
		
		/// <summary>
		/// Initializes the object to its default content.
		/// </summary>
		public void Initialize()
		{
			// Reset the element name.
			m_ElementName = "<Unknown>";
			
			// Set default values.
			m_Name               = "<default>";
			// The "<default>" name is never saved while this flag stays true. SaveAttribute skips
			// defaults, so the pattern element keeps its own default.
			m_IsNameDefault      = true;
			m_DateRangeFilter               = true;
			m_IsDateRangeFilterDefault      = true;
			// Defaults: date range filter on, communication node check off, base table on. All
			// three are marked as defaults, so none is written out until a setter runs.
			m_CommunicationNodeCheck        = false;
			m_IsCommunicationNodeCheckDefault = true;
			m_BaseTable          = true;
			m_IsBaseTableDefault = true;
			
			m_Parameters = new ParametersElement();
			// Parent must be set before any item is added. The collection's ItemAdded handler
			// throws PatternInstanceException when Parent is null.
			m_Parameters.Parent      = this;
			m_Parameters.ElementName = "parameters";
			
			// Conditions has no default instance. A null value means SaveTo writes no "conditions"
			// child and GetElement returns null for it.
			m_Conditions = null;
			
			m_Codes = new ExportCodesElement();
			m_Codes.Parent      = this;
			m_Codes.ElementName = "codes";
			
			m_Variables = new VariablesElement();
			m_Variables.Parent      = this;
			m_Variables.ElementName = "variables";
		}

		#endregion
		
		#region Properties.

		/// <summary>
		/// Gets the owner of this element.
		/// </summary>
		public PXSynchronizationInstance Instance
		{
			// This getter needs a parent chain up to the instance. On an element that is still
			// detached, such as a fresh Clone result, Parent is null and the call throws
			// NullReferenceException.
			get { return Parent.Instance; }
		}
		
		/// <summary>
		/// Gets the parent of this element.
		/// </summary>
		public ExportElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// For internal use.
		/// Gets the parent of this element.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// For internal use.
		/// Gets the element name in the underlying XML document.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Gets or sets the "name" attribute.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			// Any assignment, even one equal to the current value, clears the default flag, so the
			// attribute is written explicitly on the next SaveTo.
			set { m_Name = value; m_IsNameDefault = false; }
		}

		/// <summary>
		/// Gets or sets the "dateRangeFilter" attribute.
		/// </summary>
		public bool DateRangeFilter
		{
			get { return m_DateRangeFilter; }
			set { m_DateRangeFilter = value; m_IsDateRangeFilterDefault = false; }
		}

		/// <summary>
		/// Gets or sets the "communicationNodeCheck" attribute.
		/// </summary>
		public bool CommunicationNodeCheck
		{
			get { return m_CommunicationNodeCheck; }
			set { m_CommunicationNodeCheck = value; m_IsCommunicationNodeCheckDefault = false; }
		}

		/// <summary>
		/// Gets or sets the "baseTable" attribute.
		/// </summary>
		public bool BaseTable
		{
			get { return m_BaseTable; }
			set { m_BaseTable = value; m_IsBaseTableDefault = false; }
		}

		/// <summary>
		/// Gets the "parameters" element and its children.
		/// </summary>
		public ParametersElement Parameters
		{
			get { return m_Parameters; }
		}

		/// <summary>
		/// Gets or sets the "conditions" element and its children.
		/// </summary>
		public ExportConditionsElement Conditions
		{
			get { return m_Conditions; }
			// Assigning also adopts the conditions element by pointing its Parent at this
			// procedure.
			set { m_Conditions = value; m_Conditions.Parent = this; }
		}

		/// <summary>
		/// Gets the "codes" element and its children.
		/// </summary>
		public ExportCodesElement Codes
		{
			get { return m_Codes; }
		}

		/// <summary>
		/// Gets the "variables" element and its children.
		/// </summary>
		public VariablesElement Variables
		{
			get { return m_Variables; }
		}

		#endregion

		#region Methods.
		
		#region Children methods.
		
		/// <summary>
		/// Adds a new parameter.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ParameterElement AddParameter()
		{
			ParameterElement item = new ParameterElement();
			// The collection's ItemAdded handler sets the new item's Parent to this procedure.
			m_Parameters.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a new export code.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ExportCodeElement AddExportCode()
		{
			ExportCodeElement item = new ExportCodeElement();
			m_Codes.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a new variable.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public VariableElement AddVariable()
		{
			VariableElement item = new VariableElement();
			m_Variables.Add(item);
			return item;
		}
		
		/// <summary>
		/// Adds a new variable.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public VariableElement AddVariable(string name)
		{
			VariableElement item = new VariableElement(name);
			m_Variables.Add(item);
			return item;
		}

		/// <summary>
		/// Searches for a variable with the given name. Returns null
		/// if not found.
		/// </summary>
		public VariableElement FindVariable(string name) 
		{ 
			// Matching is ordinal and case-sensitive. When several variables share a name, the
			// first one added is returned.
			return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
		}	
		
		#endregion
		
		/// <summary>
		/// The Iteration Procedure path of the corresponding pattern instance element.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#region Overload-ready methods.
		
		/// <summary>
		/// Loads the data of an element of the XML definition into this object.
		/// </summary>
		/// <param name="element">
		/// The XML element.
		/// </param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// InternalPath is read from the argument first, so a null argument fails here with
			// NullReferenceException before the ArgumentNullException check runs.
			InternalPath = element.InternalPath;
			
			// Validate the elements passed.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Matching uses the pattern element's Type, not its Name. Name is kept separately in
			// m_ElementName.
			if (element.Type != "IterationProcedure")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'", 
					this.GetType().FullName,
					"IterationProcedure"));
			}
			
			// Initialize substructure.
			Initialize();
			
			// Load the element name.
			m_ElementName = element.Name;
			
			// Load attributes.
			m_Name               = element.Attributes.GetPropertyValue<string>("name");
			// Both the value and its default flag come from the element, so an attribute left at
			// its default is still not written explicitly after a round trip.
			m_IsNameDefault      = element.Attributes.IsPropertyDefault("name");
			m_DateRangeFilter         = element.Attributes.GetPropertyValue<bool>("dateRangeFilter");
			m_IsDateRangeFilterDefault = element.Attributes.IsPropertyDefault("dateRangeFilter");
			m_CommunicationNodeCheck       = element.Attributes.GetPropertyValue<bool>("communicationNodeCheck");
			m_IsCommunicationNodeCheckDefault = element.Attributes.IsPropertyDefault("communicationNodeCheck");
			m_BaseTable          = element.Attributes.GetPropertyValue<bool>("baseTable");
			m_IsBaseTableDefault = element.Attributes.IsPropertyDefault("baseTable");
			
			// Load child elements.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Children with names not listed here are ignored without any error.
				switch (childElement.Name)
				{
					case "parameters":
						// The collection serves a double purpose: as a "wrapper" for multiple children of the same type and 
						// as a grouping mechanism. So we first "unwrap" it and then go through it.
						foreach (PatternInstanceElement parameterElement in childElement.Children)
						{
							ParameterElement parameter = new ParameterElement();
							parameter.LoadFrom(parameterElement);
							// Each item is loaded before it is added, so the ItemAdded handler
							// sees a fully populated parameter when it sets the Parent.
							Parameters.Add(parameter);
						}
						break;
					case "conditions":
						// This is an aggregate element. It contains no attributes, so we call its LoadFrom() method.
						ExportConditionsElement conditions = new ExportConditionsElement();
						conditions.LoadFrom(childElement);
						// Assigning through the property sets the Parent of the loaded conditions.
						Conditions = conditions;
						break;
					case "codes":
						// The collection serves a double purpose: as a "wrapper" for multiple children of the same type and 
						// as a grouping mechanism. So we first "unwrap" it and then go through it.
						foreach (PatternInstanceElement codeElement in childElement.Children)
						{
							ExportCodeElement code = new ExportCodeElement();
							code.LoadFrom(codeElement);
							Codes.Add(code);
						}
						break;
					case "variables":
						// The collection serves a double purpose: as a "wrapper" for multiple children of the same type and 
						// as a grouping mechanism. So we first "unwrap" it and then go through it.
						foreach (PatternInstanceElement variableElement in childElement.Children)
						{
							VariableElement variable = new VariableElement();
							variable.LoadFrom(variableElement);
							Variables.Add(variable);
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Stores the data of this object to an XML element of the XML definition.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Validate the elements passed.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "IterationProcedure")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'", 
					this.GetType().FullName,
					"IterationProcedure"));
			}
			
			// Initialize the destination element. This is necessary to remove remain attributes and children that have become null.
			element.Initialize();
			
			// When the flag below is true, serialization will bypass some buggy logic in the IDE.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Attributes.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			// The boxing cast lets every attribute share one SaveAttribute. A boxed bool is never
			// null, so only the default flag decides whether it is written.
			SaveAttribute(element, "dateRangeFilter",         (object)m_DateRangeFilter, m_IsDateRangeFilterDefault);
			SaveAttribute(element, "communicationNodeCheck",  (object)m_CommunicationNodeCheck, m_IsCommunicationNodeCheckDefault);
			SaveAttribute(element, "baseTable",          (object)m_BaseTable, m_IsBaseTableDefault);
			
			// Child elements.
			if (m_Parameters != null)
			{
				// The "parameters" wrapper is added only when there are items. The loop below
				// looks the wrapper up by name, so it must exist before the first child is added;
				// when the collection is empty the loop body never runs.
				if (m_Parameters.Count > 0)
					element.Children.AddNewElement("parameters");
				foreach (ParameterElement parameterItem in Parameters)
				{
					// Every item gets a new "parameter" child in collection order. That order
					// matches the index that GetElement uses for "parameter[i]".
					PatternInstanceElement parameterElement = element.Children["parameters"]
					                                                 .Children.AddNewElement("parameter");
					parameterItem.SaveTo(parameterElement);
				}
			}
			if (m_Conditions != null)
			{
				PatternInstanceElement conditionsElement = element.Children.AddNewElement("conditions");
				m_Conditions.SaveTo(conditionsElement);
			}
			if (m_Codes != null)
			{
				if (m_Codes.Count > 0)
					element.Children.AddNewElement("codes");
				foreach (ExportCodeElement codeItem in Codes)
				{
					PatternInstanceElement codeElement = element.Children["codes"]
					                                            .Children.AddNewElement("code");
					codeItem.SaveTo(codeElement);
				}
			}
			if (m_Variables != null)
			{
				if (m_Variables.Count > 0)
					element.Children.AddNewElement("variables");
				foreach (VariableElement variableItem in Variables)
				{
					PatternInstanceElement variableElement = element.Children["variables"]
					                                                .Children.AddNewElement("variable");
					variableItem.SaveTo(variableElement);
				}
			}

			// The path is taken after the content is saved, from the element that was just
			// written.
			InternalPath = element.InternalPath;
			
			// Clears the serializing flag set above. It must run after all attributes and children
			// are written.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Stores the data of an attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A null value is never written, even when it was set explicitly.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Clones this object and all its children.
		/// </summary>
		public IterationProcedureElement Clone()
		{
			// The new clone has no Parent or InternalPath until it is attached or saved.
			IterationProcedureElement result = new IterationProcedureElement();
			
			// Copy attributes.
			result.Name                = this.Name;
			// Cloning goes through the setters, which clears every default flag. A saved clone
			// therefore writes all four attributes explicitly, even those that were defaults in
			// the source.
			result.DateRangeFilter     = this.DateRangeFilter;
			result.CommunicationNodeCheck    = this.CommunicationNodeCheck;
			result.BaseTable           = this.BaseTable;
			
			// Copy children.
			foreach (ParameterElement item in this.Parameters) { result.Parameters.Add(item.Clone()); }
			if (this.Conditions != null)
			{
				// Assigning through the setter makes the clone the Parent of the cloned
				// conditions.
				result.Conditions = this.Conditions.Clone();
			}
			foreach (ExportCodeElement item in this.Codes) { result.Codes.Add(item.Clone()); }
			foreach (VariableElement item in this.Variables) { result.Variables.Add(item.Clone()); }
			
			return result;
		}

		/// <summary>
		/// For internal use.
		/// Clones this object and all its children.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// For internal use.
		/// </summary>
		/// <remarks>
		/// This method supports the documented PXSynchronizationInstance.GetElement() public method. Do not call it directly.
		/// </remarks>
		internal object GetElement(List<string> path)
		{
			// Terminal case for the recursion.
			if (path.Count == 0)
				return this;
				
			// Find the next child on the path.
			string childName;
			int childIndex;
			// A path segment carries a child name and optionally an index. The segment is consumed
			// before dispatch, so the recursive calls receive only the remainder.
			PXSynchronizationInstance.ParseChildPath(path[0], out childName, out childIndex);
			
			// Remove the current child from the path.
			path.RemoveAt(0);
			
			// Paths take the form "parameters/parameter[i]/...", and the same shape applies to
			// codes and variables. A bare collection name returns the collection itself.
			switch (childName)
			{
				case "parameters":
					// Find the specified child or continue to the next element.
					if (path.Count == 0)
						return Parameters;
					string parametersChildName;
					int parametersChildIndex;
					PXSynchronizationInstance.ParseChildPath(path[0], out parametersChildName, out parametersChildIndex);
					if (parametersChildName != "parameter")
					{
						throw new PatternInstanceException(string.Format(
							"Child '{0}' not found in '{1}'.", 
							childName + "/" + parametersChildName,
							this.GetType()));
					}
					path.RemoveAt(0);
					// An index out of range returns null rather than throwing. Only a wrong child
					// name throws.
					if (Parameters != null && parametersChildIndex >= 0 && parametersChildIndex < Parameters.Count)
						return this.Parameters[parametersChildIndex].GetElement(path);
					return null;
				case "conditions":
					// Find the specified child or continue to the next element.
					if (Conditions != null)
						return this.Conditions.GetElement(path);
					return null;
				case "codes":
					// Find the specified child or continue to the next element.
					if (path.Count == 0)
						return Codes;
					string codesChildName;
					int codesChildIndex;
					PXSynchronizationInstance.ParseChildPath(path[0], out codesChildName, out codesChildIndex);
					if (codesChildName != "code")
					{
						throw new PatternInstanceException(string.Format(
							"Child '{0}' not found in '{1}'.", 
							childName + "/" + codesChildName,
							this.GetType()));
					}
					path.RemoveAt(0);
					if (Codes != null && codesChildIndex >= 0 && codesChildIndex < Codes.Count)
						return this.Codes[codesChildIndex].GetElement(path);
					return null;
				case "variables":
					// Find the specified child or continue to the next element.
					if (path.Count == 0)
						return Variables;
					string variablesChildName;
					int variablesChildIndex;
					PXSynchronizationInstance.ParseChildPath(path[0], out variablesChildName, out variablesChildIndex);
					if (variablesChildName != "variable")
					{
						throw new PatternInstanceException(string.Format(
							"Child '{0}' not found in '{1}'.", 
							childName + "/" + variablesChildName,
							this.GetType()));
					}
					path.RemoveAt(0);
					if (Variables != null && variablesChildIndex >= 0 && variablesChildIndex < Variables.Count)
						return this.Variables[variablesChildIndex].GetElement(path);
					return null;
			}
				
			// Default result if not found.
			throw new PatternInstanceException(string.Format(
				"Child '{0}' not found in '{1}'.", 
				childName,
				this.GetType()));
		}

		#region Interface overrides.
		
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// Formats with the current culture, for display only.
			return string.Format(CultureInfo.CurrentCulture, "Iteration Procedure {0}", Name);
		}
		
		#endregion

		#endregion
	}
}
