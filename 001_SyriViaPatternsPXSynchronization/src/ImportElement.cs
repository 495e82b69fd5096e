/*
 * Represents an import node of a PXSynchronization pattern instance: an optional description
 * attribute, kept as a lazily resolved KB object reference, plus four procedure children for
 * import, delete, add-deleted-record and return-position-attribute. Initialize creates all four
 * with Parent pointing back here, and the setters keep that link when a child is replaced.
 * LoadFrom and SaveTo map the node to and from a PatternInstanceElement of type Import by child
 * name. GetElement forwards the rest of a path to the named procedure. Clone copies each procedure
 * through its own Clone.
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

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ImportElement : IPXSynchronizationInstanceElement
	{
		#region Constructors
		public ImportElement()
		{
			Initialize();
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Replaces all four procedures with fresh default ones parented to this element. Because
		/// LoadFrom calls this first, a procedure missing from the loaded element still ends up as
		/// a default object rather than null.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_DescriptionAttribute = null;
			m_DescriptionAttributeReference = null;
			m_IsDescriptionAttributeDefault = true;
			m_ImportProcedure = new ImportProcedureElement();
			m_ImportProcedure.Parent = this;
			m_DeleteProcedure = new DeleteProcedureElement();
			m_DeleteProcedure.Parent = this;
			m_AddDeletedRecordProcedure = new AddDeletedRecordProcedureElement();
			m_AddDeletedRecordProcedure.Parent = this;
			m_ReturnPositionAttributeProcedure = new ReturnPositionAttributeProcedureElement();
			m_ReturnPositionAttributeProcedure.Parent = this;
		}
		#endregion

		# region Parent
		/// <summary>
		/// Reached through Parent, so the description attribute can only be resolved once Parent is
		/// set.
		/// </summary>
		public PXSynchronizationInstance Instance
		{
			get
			{
				return ((IPXSynchronizationInstanceElement)Parent).Instance;
			}
		}

		public PXSynchronizationInstance Parent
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

		#region DescriptionAttribute
		public Attribute DescriptionAttribute
		{
			get
			{
				// The reference is looked up in the owning instance's model on the first read and
				// the result is cached. While the lookup yields null, it is retried on later
				// reads.
				if (m_DescriptionAttribute == null && m_DescriptionAttributeReference != null)
					m_DescriptionAttribute = (Attribute)m_DescriptionAttributeReference.GetKBObject(Instance.Model);
				return m_DescriptionAttribute;
			}

			set
			{
				// Any assignment, including null, marks the attribute as explicitly set. Null also
				// clears the reference, so SaveTo writes nothing for it.
				m_DescriptionAttribute = value;
				m_DescriptionAttributeReference = (m_DescriptionAttribute != null) ? new KBObjectReference(m_DescriptionAttribute) : null;
				m_IsDescriptionAttributeDefault = false;
			}
		}
		#endregion

		#region DescriptionAttributeName
		public String DescriptionAttributeName
		{
			get
			{
				return DescriptionAttribute != null ? DescriptionAttribute.Name : null;
			}
		}
		#endregion

		#region ImportProcedure
		public ImportProcedureElement ImportProcedure
		{
			get
			{
				return m_ImportProcedure;
			}

			set
			{
				// Null is rejected, and the assigned procedure is re-parented to this element,
				// replacing whatever Parent it had before.
				if(value == null)
					throw new ArgumentNullException("value");

				m_ImportProcedure = value;
				m_ImportProcedure.Parent = this;
			}
		}
		#endregion

		#region DeleteProcedure
		public DeleteProcedureElement DeleteProcedure
		{
			get
			{
				return m_DeleteProcedure;
			}

			set
			{
				// Same contract as the ImportProcedure setter: null throws, and the new
				// procedure's Parent becomes this element.
				if(value == null)
					throw new ArgumentNullException("value");

				m_DeleteProcedure = value;
				m_DeleteProcedure.Parent = this;
			}
		}
		#endregion

		#region AddDeletedRecordProcedure
		public AddDeletedRecordProcedureElement AddDeletedRecordProcedure
		{
			get
			{
				return m_AddDeletedRecordProcedure;
			}

			set
			{
				if(value == null)
					throw new ArgumentNullException("value");

				m_AddDeletedRecordProcedure = value;
				m_AddDeletedRecordProcedure.Parent = this;
			}
		}
		#endregion

		#region ReturnPositionAttributeProcedure
		public ReturnPositionAttributeProcedureElement ReturnPositionAttributeProcedure
		{
			get
			{
				return m_ReturnPositionAttributeProcedure;
			}

			set
			{
				if(value == null)
					throw new ArgumentNullException("value");

				m_ReturnPositionAttributeProcedure = value;
				m_ReturnPositionAttributeProcedure.Parent = this;
			}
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

		# region LoadFrom
		internal void LoadFrom(PatternInstanceElement element)
		{
			// InternalPath is copied before Initialize, which does not reset it, so it keeps the
			// loaded element's path.
			InternalPath = element.InternalPath;
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			if(element.Type != "Import")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Import"));
			}

			Initialize();

			m_ElementName = element.Name;

			// The logic to initialize m_DescriptionAttribute was delayed to the getter DescriptionAttribute (so that the LoadFrom method of the corresponding Instance will not fail if the DescriptionAttributeReference doesn't exist).
			m_DescriptionAttributeReference= element.Attributes.GetPropertyValue<KBObjectReference>("descriptionAttributeReference");
			m_IsDescriptionAttributeDefault = element.Attributes.IsPropertyDefault("descriptionAttribute");
			// Each recognized child is loaded into a new procedure object first and only then
			// assigned through its setter, which sets its Parent. The child's LoadFrom therefore
			// runs while its Parent is still null. Children with other names are ignored, and if a
			// name repeats, the last one wins.
			foreach(PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
					case "importProcedure":
						ImportProcedureElement importProcedureElement = new ImportProcedureElement();
						importProcedureElement.LoadFrom(childElement);
						ImportProcedure = importProcedureElement;
						break;
					case "deleteProcedure":
						DeleteProcedureElement deleteProcedureElement = new DeleteProcedureElement();
						deleteProcedureElement.LoadFrom(childElement);
						DeleteProcedure = deleteProcedureElement;
						break;
					case "addDeletedRecordProcedure":
						AddDeletedRecordProcedureElement addDeletedRecordProcedureElement = new AddDeletedRecordProcedureElement();
						addDeletedRecordProcedureElement.LoadFrom(childElement);
						AddDeletedRecordProcedure = addDeletedRecordProcedureElement;
						break;
					case "returnPositionAttributeProcedure":
						ReturnPositionAttributeProcedureElement returnPositionAttributeProcedureElement = new ReturnPositionAttributeProcedureElement();
						returnPositionAttributeProcedureElement.LoadFrom(childElement);
						ReturnPositionAttributeProcedure = returnPositionAttributeProcedureElement;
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

			if(element.Type != "Import")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Import"));
			}

			element.Initialize();

			// Instruct the PatternInstanceElement to suppress wizard notifications from its element children (for performance reasons)
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only an explicitly set, non-null description reference is written.
			SaveAttribute(element, "descriptionAttributeReference", m_DescriptionAttributeReference, m_IsDescriptionAttributeDefault);

			// Each procedure is written into the child of the same name that LoadFrom and
			// GetElement use, so those three sets of names must stay in step.
			if(m_ImportProcedure != null)
			{
				PatternInstanceElement importProcedureElement = element.Children["importProcedure"];
				m_ImportProcedure.SaveTo(importProcedureElement);
			}

			if(m_DeleteProcedure != null)
			{
				PatternInstanceElement deleteProcedureElement = element.Children["deleteProcedure"];
				m_DeleteProcedure.SaveTo(deleteProcedureElement);
			}

			if(m_AddDeletedRecordProcedure != null)
			{
				PatternInstanceElement addDeletedRecordElement = element.Children["addDeletedRecordProcedure"];
				m_AddDeletedRecordProcedure.SaveTo(addDeletedRecordElement);
			}

			if(m_ReturnPositionAttributeProcedure != null)
			{
				PatternInstanceElement returnPositionAttributeElement = element.Children["returnPositionAttributeProcedure"];
				m_ReturnPositionAttributeProcedure.SaveTo(returnPositionAttributeElement);
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, Boolean isAttDefault)
		{
			// Example: a new ImportElement has m_IsDescriptionAttributeDefault set to true, so the
			// description reference stays unwritten until DescriptionAttribute is assigned a
			// non-null value.
			if(!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Clone
		public ImportElement Clone()
		{
			ImportElement clone = new ImportElement();
			// Reading DescriptionAttribute resolves a pending reference through this element's
			// Parent, and assigning it marks the clone's value as non-default. The clone has no
			// Parent, name or InternalPath. Each procedure is copied with its own Clone and
			// re-parented to the clone by the setters.
			clone.DescriptionAttribute = DescriptionAttribute;
			clone.ImportProcedure = ImportProcedure.Clone();
			clone.DeleteProcedure = DeleteProcedure.Clone();
			clone.AddDeletedRecordProcedure = AddDeletedRecordProcedure.Clone();
			clone.ReturnPositionAttributeProcedure = ReturnPositionAttributeProcedure.Clone();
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
			// The path is consumed from the front, so the caller's list is changed. An empty path
			// returns this element, and the first segment's index is not used.
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			PXSynchronizationInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			// Example: for the segments importProcedure then codes, this method strips
			// importProcedure, and ImportProcedure.GetElement receives a list holding only codes.
			// An unknown name throws, while a procedure that is null yields null after the switch.
			switch (childName)
			{
				case "importProcedure":
					if (ImportProcedure != null)
						return ImportProcedure.GetElement(path);
					break;
				case "deleteProcedure":
					if (DeleteProcedure != null)
						return DeleteProcedure.GetElement(path);
					break;
				case "addDeletedRecordProcedure":
					if (AddDeletedRecordProcedure != null)
						return AddDeletedRecordProcedure.GetElement(path);
					break;
				case "returnPositionAttributeProcedure":
					if (ReturnPositionAttributeProcedure != null)
						return ReturnPositionAttributeProcedure.GetElement(path);
					break;

				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}

			return null;
		}
		#endregion

		#region ToString
		public override String ToString()
		{
			// Returns a fixed label that depends on neither the description attribute nor any
			// procedure.
			return "Import";
		}
		#endregion

		#region Private Members
		protected string m_ElementName;
		private Attribute m_DescriptionAttribute;
		private KBObjectReference m_DescriptionAttributeReference;
		/// <summary>
		/// True until DescriptionAttribute is assigned or is loaded as non-default. SaveTo writes
		/// the reference only while this is false.
		/// </summary>
		private Boolean m_IsDescriptionAttributeDefault;
		private ImportProcedureElement m_ImportProcedure;
		private DeleteProcedureElement m_DeleteProcedure;
		private AddDeletedRecordProcedureElement m_AddDeletedRecordProcedure;
		private ReturnPositionAttributeProcedureElement m_ReturnPositionAttributeProcedure;
		private PXSynchronizationInstance m_Parent;
		private string m_InternalPath;
			#endregion

	}
}
