/*
 * Holds an entity node of a PXSynchronization pattern instance: a table, kept as a lazily resolved
 * KB object reference, and an ordered list of key attributes. LoadFrom fills it from a
 * PatternInstanceElement of type Entity, SaveTo writes it back, and GetElement walks a path of
 * child segments down to the keys collection or a single key. Parent must be set before the table
 * reference is resolved, because resolution goes through the owning instance's model. Clone copies
 * the table and clones each key into the new element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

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
	public class EntityElement : IPXSynchronizationInstanceElement
	{
		#region Constructors
		public EntityElement()
		{
			Initialize();
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Resets the fields and builds a new, empty keys collection whose Parent is this element.
		/// LoadFrom calls it after its type check, so loading replaces earlier keys instead of
		/// appending to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Table = null;
			m_TableReference = null;
			m_IsTableDefault = true;
			m_Keys = new EntityKeysElement();
			m_Keys.Parent = this;
			m_Keys.ElementName = "keys";
		}
		#endregion

		# region Parent
		/// <summary>
		/// Reached through Parent, so reading it while Parent is unset fails with a null reference.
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

		#region Table
		public Table Table
		{
			get
			{
				// The reference is looked up in the owning instance's model on the first read and
				// the result is cached in m_Table. If the lookup yields null, it is tried again on
				// each later read.
				if (m_Table == null && m_TableReference != null)
					m_Table = (Table)m_TableReference.GetKBObject(Instance.Model);
				return m_Table;
			}

			set
			{
				// Any assignment, null included, marks the table as explicitly set. Null also
				// clears the reference, so SaveTo then writes nothing for it.
				m_Table = value;
				m_TableReference = (m_Table != null) ? new KBObjectReference(m_Table) : null;
				m_IsTableDefault = false;
			}
		}
		#endregion

		#region TableName
		public String TableName
		{
			get
			{
				return Table != null ? Table.Name : null;
			}
		}
		#endregion

		#region Keys
		public EntityKeysElement Keys
		{
			get
			{
				return m_Keys;
			}
		}
		#endregion

		#region AddAttribute
		public AttributeElement AddAttribute()
		{
			AttributeElement attributeElement = new AttributeElement();
			m_Keys.Add(attributeElement);
			return attributeElement;
		}

		public AttributeElement AddAttribute(Attribute name)
		{
			AttributeElement attributeElement = new AttributeElement(name);
			m_Keys.Add(attributeElement);
			return attributeElement;
		}
		#endregion

		#region FindAttribute
		public AttributeElement FindAttribute(Attribute name)
		{
			// Matches keys by comparing each key's Name with the given attribute using ==.
			return Keys.Find(delegate(AttributeElement attributeElement)
				{ return attributeElement.Name == name; });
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
			// InternalPath is copied before Initialize runs. Initialize does not touch it, so the
			// loaded element's path survives the reset.
			InternalPath = element.InternalPath;
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			if(element.Type != "Entity")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Entity"));
			}

			Initialize();

			m_ElementName = element.Name;

			// The logic to initialize m_Table was delayed to the getter Table (so that the LoadFrom method of the corresponding Instance will not fail if the TableReference doesn't exist).
			m_TableReference= element.Attributes.GetPropertyValue<KBObjectReference>("tableReference");
			m_IsTableDefault = element.Attributes.IsPropertyDefault("table");
			// Only a child named keys is read. Each of its children becomes one AttributeElement
			// in document order, and any other child is ignored.
			foreach(PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
					case "keys":
						foreach(PatternInstanceElement grandChildElement in childElement.Children)
						{
							AttributeElement attributeElement = new AttributeElement();
							attributeElement.LoadFrom(grandChildElement);
							Keys.Add(attributeElement);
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

			if(element.Type != "Entity")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Entity"));
			}

			element.Initialize();

			// Instruct the PatternInstanceElement to suppress wizard notifications from its element children (for performance reasons)
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// The table reference goes through SaveAttribute, so a table that is still at its
			// default, or cleared to null, is not written.
			SaveAttribute(element, "tableReference", m_TableReference, m_IsTableDefault);

			// Save Keys
			if(m_Keys != null)
			{
				PatternInstanceElement keysChildElement;
				// Each key gets its own new attribute child under the keys child, in collection
				// order, which is the order LoadFrom reads them back.
				foreach(AttributeElement attributeElement in m_Keys)
				{
					keysChildElement = element.Children["keys"].Children.AddNewElement("attribute");
					attributeElement.SaveTo(keysChildElement);
				}
			}

			// Refreshed from the target so that it names where this element was just written.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, Boolean isAttDefault)
		{
			// Writes only values that were explicitly set and are non-null. For example, after
			// Initialize m_IsTableDefault is true, so a fresh element saves no table reference.
			if(!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Clone
		public EntityElement Clone()
		{
			EntityElement clone = new EntityElement();
			// Reading Table first resolves a pending reference through this element's Parent.
			// Assigning it through the setter marks the clone's table as non-default even when the
			// source's was default. The clone gets no Parent, name or InternalPath.
			clone.Table = Table;
			foreach(AttributeElement attributeElement in Keys)
			{
				clone.Keys.Add(attributeElement.Clone());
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
			// Consumes the path from the front, so the caller's list is changed. An empty path
			// means this element itself, and the index of the first segment is not used.
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			PXSynchronizationInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
				case "keys":
					// Example: the segments keys and attribute with index 1 lead to Keys[1], whose
					// GetElement receives the rest of the path. A lone keys segment returns the
					// whole collection. Index 5 with three keys gives null rather than an error,
					// while a second segment other than attribute throws.
					if (path.Count == 0)
						return Keys;
					else
					{
						string keysElementChildName;
						int keysElementChildIndex;
						PXSynchronizationInstance.ParseChildPath(path[0], out keysElementChildName, out keysElementChildIndex);
						if (keysElementChildName != "attribute")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", (childName + @"/" + keysElementChildName), GetType()));
						path.RemoveAt(0);

						if (Keys != null && keysElementChildIndex >= 0 && keysElementChildIndex < Keys.Count)
							return Keys[keysElementChildIndex].GetElement(path);
						else
							return null;
					}
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
		}
		#endregion

		#region ToString
		/// <summary>
		/// Shows the table name. With no table, TableName is null and String.Format turns it into
		/// an empty string.
		/// </summary>
		public override String ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, @"{0}", TableName);
		}
		#endregion

		#region Private Members
		protected string m_ElementName;
		private Table m_Table;
		private KBObjectReference m_TableReference;
		private Boolean m_IsTableDefault;
		private EntityKeysElement m_Keys;
		private PXSynchronizationInstance m_Parent;
		private string m_InternalPath;
			#endregion

	}
}
