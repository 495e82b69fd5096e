using System;
using System.Collections.Generic;
using System.ComponentModel;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// Represents the data of the "exportConditions" element of the pattern XML definition.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ExportConditionsElement : IPXSynchronizationInstanceElement
	{
		#region Fields.
		
		/// <summary>
		/// Element name of the "conditions" node; it stays "&lt;Unknown&gt;" until LoadFrom runs.
		/// </summary>
		protected string m_ElementName; // The element name in the underlying XML document.
		
		/// <summary>
		/// Both condition lists are always present. Clone, GetElement and SaveTo rely on them being
		/// non-null after Initialize.
		/// </summary>
		private ExistingRecordsConditionsElement m_ExistingRecordsConditions;
		private DeletedRecordsConditionsElement  m_DeletedRecordsConditions;
		
		private IterationProcedureElement m_Parent; // The Iteration Procedure element that is parent of this element.
		
		private string m_InternalPath; // The Export Conditions path of the corresponding pattern instance element.

		#endregion
		
		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ExportConditionsElement()
		{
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
			m_ExistingRecordsConditions = new ExistingRecordsConditionsElement();
			// Parent must be set before conditions are added, because each list's ItemAdded
			// handler throws when Parent is null.
			m_ExistingRecordsConditions.Parent      = this;
			m_ExistingRecordsConditions.ElementName = "existingRecordsConditions";
			
			m_DeletedRecordsConditions = new DeletedRecordsConditionsElement();
			m_DeletedRecordsConditions.Parent      = this;
			m_DeletedRecordsConditions.ElementName = "deletedRecordsConditions";
		}

		#endregion
		
		#region Properties.

		/// <summary>
		/// Gets the owner of this element.
		/// </summary>
		public PXSynchronizationInstance Instance
		{
			// Needs Parent set. A conditions element created on its own or by Clone has no parent
			// until it is assigned to IterationProcedureElement.Conditions.
			get { return Parent.Instance; }
		}
		
		/// <summary>
		/// Gets the parent of this element.
		/// </summary>
		public IterationProcedureElement Parent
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
		/// Gets the "existingRecordsConditions" element and its children.
		/// </summary>
		public ExistingRecordsConditionsElement ExistingRecordsConditions
		{
			get { return m_ExistingRecordsConditions; }
		}

		/// <summary>
		/// Gets the "deletedRecordsConditions" element and its children.
		/// </summary>
		public DeletedRecordsConditionsElement DeletedRecordsConditions
		{
			get { return m_DeletedRecordsConditions; }
		}

		#endregion

		#region Methods.
		
		#region Children methods.
		
		/// <summary>
		/// Adds a new condition.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ConditionElement AddCondition()
		{
			// AddCondition and FindCondition work on the existing-records list only.
			// Deleted-records conditions use the ...DeletedRecordsCondition methods.
			ConditionElement item = new ConditionElement();
			// The list's ItemAdded handler sets the condition's Parent to this conditions element.
			m_ExistingRecordsConditions.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a new condition.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ConditionElement AddCondition(string value)
		{
			ConditionElement item = new ConditionElement(value);
			m_ExistingRecordsConditions.Add(item);
			return item;
		}

		/// <summary>
		/// Searches for a condition with the given value. Returns null if not found.
		/// </summary>
		public ConditionElement FindCondition(string value) 
		{ 
			// Value comparison is ordinal. The first condition added wins when values repeat.
			return ExistingRecordsConditions.Find(delegate(ConditionElement conditionElement) { return conditionElement.Value == value; });
		}	
		
		/// <summary>
		/// Adds a new condition.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ConditionElement AddDeletedRecordsCondition()
		{
			ConditionElement item = new ConditionElement();
			m_DeletedRecordsConditions.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a new condition.
		/// </summary>
		/// <returns>
		/// Returns the newly added for chaining.
		/// </returns>
		public ConditionElement AddDeletedRecordsCondition(string value)
		{
			ConditionElement item = new ConditionElement(value);
			m_DeletedRecordsConditions.Add(item);
			return item;
		}

		/// <summary>
		/// Searches for a condition with the given value. Returns null if not found.
		/// </summary>
		public ConditionElement FindDeletedRecordsCondition(string value) 
		{ 
			// Uses the same first-match rule as FindCondition, but searches the deleted-records
			// list.
			return DeletedRecordsConditions.Find(delegate(ConditionElement conditionElement) { return conditionElement.Value == value; });
		}	
		
		#endregion
		
		/// <summary>
		/// The Export Conditions path of the corresponding pattern instance element.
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
			// Reading InternalPath from the element happens before the null check below, so a null
			// element throws NullReferenceException.
			InternalPath = element.InternalPath;
			
			// Validate the elements passed.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The element Type must be "ExportConditions", although the parent stores the node
			// under the name "conditions".
			if (element.Type != "ExportConditions")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'", 
					this.GetType().FullName,
					"ExportConditions"));
			}
			
			// Initialize substructure.
			Initialize();
			
			// Load the element name.
			m_ElementName = element.Name;
			
			// Load child elements.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Only the two condition wrappers are read; other child names are ignored.
				switch (childElement.Name)
				{
					case "existingRecordsConditions":
						// The collection serves a double purpose: as a "wrapper" for multiple children of the same type and 
						// as a grouping mechanism. So we first "unwrap" it and then go through it.
						foreach (PatternInstanceElement existingConditionElement in childElement.Children)
						{
							ConditionElement existingCondition = new ConditionElement();
							existingCondition.LoadFrom(existingConditionElement);
							// Each condition is loaded before it is added, so it is complete when
							// the ItemAdded handler assigns its Parent.
							ExistingRecordsConditions.Add(existingCondition);
						}
						break;
					case "deletedRecordsConditions":
						// The collection serves a double purpose: as a "wrapper" for multiple children of the same type and 
						// as a grouping mechanism. So we first "unwrap" it and then go through it.
						foreach (PatternInstanceElement deletedConditionElement in childElement.Children)
						{
							ConditionElement deletedCondition = new ConditionElement();
							deletedCondition.LoadFrom(deletedConditionElement);
							DeletedRecordsConditions.Add(deletedCondition);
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
			if (element.Type != "ExportConditions")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'", 
					this.GetType().FullName,
					"ExportConditions"));
			}
			
			// Initialize the destination element. This is necessary to remove remain attributes and children that have become null.
			element.Initialize();
			
			// Child elements.
			if (m_ExistingRecordsConditions != null)
			{
				// The wrapper is created only when the list has items, which keeps empty lists out
				// of the saved element. The loop then finds it by name for each "condition" child.
				if (m_ExistingRecordsConditions.Count > 0)
					element.Children.AddNewElement("existingRecordsConditions");
				foreach (ConditionElement existingCondition in ExistingRecordsConditions)
				{
					PatternInstanceElement existingConditionElement = element.Children["existingRecordsConditions"]
					                                                         .Children.AddNewElement("condition");
					existingCondition.SaveTo(existingConditionElement);
				}
			}
			if (m_DeletedRecordsConditions != null)
			{
				if (m_DeletedRecordsConditions.Count > 0)
					element.Children.AddNewElement("deletedRecordsConditions");
				// Deleted-records conditions are saved after existing-records ones. Both use the
				// node name "condition" under their own wrapper.
				foreach (ConditionElement deletedCondition in DeletedRecordsConditions)
				{
					PatternInstanceElement deletedConditionElement = element.Children["deletedRecordsConditions"]
					                                                        .Children.AddNewElement("condition");
					deletedCondition.SaveTo(deletedConditionElement);
				}
			}
			// Taken after the write, from the element that was just saved.
			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Stores the data of an attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Clones this object and all its children.
		/// </summary>
		public ExportConditionsElement Clone()
		{
			// The clone's lists come from Initialize, so its children get the clone as their
			// Parent.
			ExportConditionsElement result = new ExportConditionsElement();
			
			// Copy children.
			foreach (ConditionElement item in this.ExistingRecordsConditions) { result.ExistingRecordsConditions.Add(item.Clone()); }
			foreach (ConditionElement item in this.DeletedRecordsConditions) { result.DeletedRecordsConditions.Add(item.Clone()); }
			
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
			// The segment is consumed before dispatch. Valid paths are
			// "existingRecordsConditions[/condition[i]/...]" and
			// "deletedRecordsConditions[/condition[i]/...]".
			PXSynchronizationInstance.ParseChildPath(path[0], out childName, out childIndex);
			
			// Remove the current child from the path.
			path.RemoveAt(0);
			
			switch (childName)
			{
				case "existingRecordsConditions":
					// Find the specified child or continue to the next element.
					if (path.Count == 0)
						return ExistingRecordsConditions;
					string existingChildName;
					int existingChildIndex;
					PXSynchronizationInstance.ParseChildPath(path[0], out existingChildName, out existingChildIndex);
					// Only "condition" is accepted under either list. Any other name throws and
					// reports the combined name, for example "existingRecordsConditions/x".
					if (existingChildName != "condition")
					{
						throw new PatternInstanceException(string.Format(
							"Child '{0}' not found in '{1}'.", 
							childName + "/" + existingChildName,
							this.GetType()));
					}
					path.RemoveAt(0);
					// An index out of range, for example 3 in a list of 2, returns null instead of
					// throwing.
					if (ExistingRecordsConditions != null && existingChildIndex >= 0 && existingChildIndex < ExistingRecordsConditions.Count)
						return this.ExistingRecordsConditions[existingChildIndex].GetElement(path);
					return null;
				case "deletedRecordsConditions":
					// Find the specified child or continue to the next element.
					if (path.Count == 0)
						return DeletedRecordsConditions;
					string deletedChildName;
					int deletedChildIndex;
					PXSynchronizationInstance.ParseChildPath(path[0], out deletedChildName, out deletedChildIndex);
					if (deletedChildName != "condition")
					{
						throw new PatternInstanceException(string.Format(
							"Child '{0}' not found in '{1}'.", 
							childName + "/" + deletedChildName,
							this.GetType()));
					}
					path.RemoveAt(0);
					if (DeletedRecordsConditions != null && deletedChildIndex >= 0 && deletedChildIndex < DeletedRecordsConditions.Count)
						return this.DeletedRecordsConditions[deletedChildIndex].GetElement(path);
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
			// Fixed display text; it does not include any of the conditions.
			return "Conditions";
		}
		
		#endregion

		#endregion
	}
}
