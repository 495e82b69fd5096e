/*
 * Models the import procedure of an import node. It has four string settings (previous code,
 * condition, error message and message type), each paired with a flag that records whether it was
 * explicitly set, plus ordered collections of codes and variables. LoadFrom reads them from a
 * PatternInstanceElement of type ImportProcedure. SaveTo writes only explicitly set values and
 * creates the codes and variables containers when they are non-empty. GetElement resolves a path
 * down to a single code or variable, and the codes collection sets each added code's Parent to
 * this procedure.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common;
using Artech.Udm.Framework;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ImportProcedureElement : IPXSynchronizationInstanceElement
	{
		#region Constructors
		public ImportProcedureElement()
		{
			Initialize();
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Both collections are recreated here, so LoadFrom, which calls this after its type check,
		/// replaces earlier codes and variables instead of adding to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_ErrorMessage = "";
			m_IsErrorMessageDefault = true;
			m_MessageType = MessageTypeValue.Constant;
			m_IsMessageTypeDefault = true;
			m_Codes = new ImportCodesElement();
			// Must be set before anything is added to m_Codes, because the collection's add
			// handler throws while its Parent is null.
			m_Codes.Parent = this;
			m_Codes.ElementName = "codes";
			m_Variables = new VariablesElement();
			m_Variables.Parent = this;
			m_Variables.ElementName = "variables";
		}
		#endregion

		# region Parent
		public PXSynchronizationInstance Instance
		{
			get
			{
				return ((IPXSynchronizationInstanceElement)Parent).Instance;
			}
		}

		public ImportElement Parent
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

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		#endregion

		#region Name
		internal String ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		#endregion

		#region PreviousCode
		public String PreviousCode
		{
			get
			{
				return m_PreviousCode;
			}

			set
			{
				// Every setter clears its default flag, even when the value is unchanged or still
				// the initial empty string. From then on SaveTo writes the value unless it is
				// null.
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}
		#endregion

		#region Condition
		public String Condition
		{
			get
			{
				return m_Condition;
			}

			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}
		#endregion

		#region ErrorMessage
		public String ErrorMessage
		{
			get
			{
				return m_ErrorMessage;
			}

			set
			{
				m_ErrorMessage = value;
				m_IsErrorMessageDefault = false;
			}
		}
		#endregion

		#region MessageType
		/// <summary>
		/// Message Types
		/// </summary>
		public static class MessageTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}

		/// <summary>
		/// The setter stores any string. MessageTypeValue defines Constant and Variable, and
		/// Initialize starts with Constant.
		/// </summary>
		public String MessageType
		{
			get
			{
				return m_MessageType;
			}

			set
			{
				m_MessageType = value;
				m_IsMessageTypeDefault = false;
			}
		}
		#endregion

		#region Codes
		public ImportCodesElement Codes
		{
			get
			{
				return m_Codes;
			}
		}
		#endregion

		#region Variables
		public VariablesElement Variables
		{
			get
			{
				return m_Variables;
			}
		}
		#endregion

		#region AddImportCode
		/// <summary>
		/// Adding through Codes sets the new code's Parent to this procedure before it is returned.
		/// </summary>
		public ImportCodeElement AddImportCode()
		{
			ImportCodeElement importCode = new ImportCodeElement();
			m_Codes.Add(importCode);
			return importCode;
		}
		#endregion

		#region AddVariable
		public VariableElement AddVariable()
		{
			VariableElement variable = new VariableElement();
			m_Variables.Add(variable);
			return variable;
		}

		public VariableElement AddVariable(String name)
		{
			VariableElement variable = new VariableElement(name);
			m_Variables.Add(variable);
			return variable;
		}
		#endregion

		#region InternalPath
		public String InternalPath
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

		#region FindVariable
		/// <summary>
		/// Matches variables by Name using string ==, so the comparison is ordinal and
		/// case-sensitive.
		/// </summary>
		public VariableElement FindVariable(String name)
		{
			return Variables.Find(delegate(VariableElement variableElement)
				{ return variableElement.Name == name; });
		}
		#endregion

		# region LoadFrom
		internal void LoadFrom(PatternInstanceElement element)
		{
			// InternalPath is copied before Initialize, which leaves it untouched.
			InternalPath = element.InternalPath;
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			if(element.Type != "ImportProcedure")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ImportProcedure"));
			}

			Initialize();

			m_ElementName = element.Name;
			// Each value and its default flag are read from the same property name that SaveTo
			// writes.
			m_PreviousCode = element.Attributes.GetPropertyValue<String>("previousCode");
			m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
			m_Condition = element.Attributes.GetPropertyValue<String>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_ErrorMessage = element.Attributes.GetPropertyValue<String>("errorMessage");
			m_IsErrorMessageDefault = element.Attributes.IsPropertyDefault("errorMessage");
			m_MessageType = element.Attributes.GetPropertyValue<String>("messageType");
			m_IsMessageTypeDefault = element.Attributes.IsPropertyDefault("messageType");
			// Only children named codes and variables are read. Each of their children becomes one
			// code or variable in document order, and any other child is ignored.
			foreach(PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
					case "codes":
						foreach(PatternInstanceElement grandChildElement in childElement.Children)
						{
							ImportCodeElement importCodeElement = new ImportCodeElement();
							importCodeElement.LoadFrom(grandChildElement);
							Codes.Add(importCodeElement);
						}
						break;
					case "variables":
						foreach(PatternInstanceElement grandChildElement in childElement.Children)
						{
							VariableElement variableElement = new VariableElement();
							variableElement.LoadFrom(grandChildElement);
							Variables.Add(variableElement);
						}
						break;
				}
			}
		}
		#endregion

		#region SaveTo
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			if(element.Type != "ImportProcedure")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ImportProcedure"));
			}

			element.Initialize();

			// Instruct the PatternInstanceElement to suppress wizard notifications from its element children (for performance reasons)
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each setting goes through SaveAttribute, so a value that is still at its default, or
			// null, is left unwritten.
			SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "errorMessage", m_ErrorMessage, m_IsErrorMessageDefault);
			SaveAttribute(element, "messageType", m_MessageType, m_IsMessageTypeDefault);

			// Save Codes
			if (m_Codes != null)
			{
				// The codes container is added only for a non-empty collection. With zero codes
				// the loop below has nothing to add, so no codes child is created here.
				if (m_Codes.Count > 0)
					element.Children.AddNewElement("codes");

				foreach (ImportCodeElement importCodeElement in Codes)
				{
					// Each code becomes a new code child of the codes container, in collection
					// order.
					PatternInstanceElement codesChildInstanceElement = element.Children["codes"].Children.AddNewElement("code");
					importCodeElement.SaveTo(codesChildInstanceElement);
				}
			}

			// Save Variables
			if (m_Variables != null)
			{
				if (m_Variables.Count > 0)
					element.Children.AddNewElement("variables");

				foreach (VariableElement variableElement in Variables)
				{
					PatternInstanceElement variablesChildInstanceElement = element.Children["variables"].Children.AddNewElement("variable");
					variableElement.SaveTo(variablesChildInstanceElement);
				}
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, Boolean isAttDefault)
		{
			if(!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Clone
		public ImportProcedureElement Clone()
		{
			ImportProcedureElement clone = new ImportProcedureElement();
			// Settings are copied through their setters, so every setting on the clone is marked
			// non-default even where the source's was default. Codes and variables are cloned one
			// by one, and the clone gets no Parent, name or InternalPath.
			clone.PreviousCode = PreviousCode;
			clone.Condition = Condition;
			clone.ErrorMessage = ErrorMessage;
			clone.MessageType = MessageType;
			foreach (ImportCodeElement importCode in Codes)
			{
				clone.Codes.Add(importCode.Clone());
			}
			foreach (VariableElement variable in Variables)
			{
				clone.Variables.Add(variable.Clone());
			}
			return clone;
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return Clone();
		}
		#endregion

		#region Get Element
		internal object GetElement(List<string> path)
		{
			// Consumes the path from the front, changing the caller's list. An empty path returns
			// this procedure.
			if (path.Count == 0)
				return this;

			string childName = null;
			int childIndex;
			PXSynchronizationInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			string codesChildName;
			int codesChildIndex;
			string variablesChildName;
			int variablesChildIndex;
			switch (childName)
			{
				case "codes":
					// Example: the segments codes and code with index 0 lead to Codes[0], whose
					// GetElement receives the remaining path. A lone codes segment returns the
					// whole collection, an out-of-range index returns null, and a second segment
					// named anything but code throws.
					if (path.Count == 0)
						return Codes;
					else
					{
						PXSynchronizationInstance.ParseChildPath(path[0], out codesChildName, out codesChildIndex);
						if (codesChildName != "code")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", (childName + @"/" + codesChildName), GetType()));
						path.RemoveAt(0);

						if (Codes != null && codesChildIndex >= 0 && codesChildIndex < Codes.Count)
							return Codes[codesChildIndex].GetElement(path);
						else
							return null;
					}

				case "variables":
					if (path.Count == 0)
						return Variables;
					else
					{
						// Same rules as the codes branch: only variable is accepted below
						// variables, and an index outside 0 to Count minus 1 gives null.
						PXSynchronizationInstance.ParseChildPath(path[0], out variablesChildName, out variablesChildIndex);
						if (variablesChildName != "variable")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", (childName + @"/" + variablesChildName), GetType()));
						path.RemoveAt(0);

						if (Variables != null && variablesChildIndex >= 0 && variablesChildIndex < Variables.Count)
							return Variables[variablesChildIndex].GetElement(path);
						else
							return null;
					}

				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
		}
		#endregion

		#region ToString
		public override String ToString()
		{
			// Returns a fixed label, independent of the settings and collections.
			return "Import Procedure";
		}
		#endregion

		#region Private Members
		protected string m_ElementName;
		private String m_PreviousCode;
		/// <summary>
		/// Each Is...Default flag stays true until its property is assigned or is loaded as
		/// non-default, and SaveTo writes the paired value only when the flag is false.
		/// </summary>
		private Boolean m_IsPreviousCodeDefault;
		private String m_Condition;
		private Boolean m_IsConditionDefault;
		private String m_ErrorMessage;
		private Boolean m_IsErrorMessageDefault;
		private String m_MessageType;
		private Boolean m_IsMessageTypeDefault;
		private ImportCodesElement m_Codes;
		private VariablesElement m_Variables;
		private ImportElement m_Parent;
		private string m_InternalPath;
			#endregion

	}
}
