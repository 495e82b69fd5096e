/*
 * Maps an "Export" node of a pattern instance to an object holding two children: a collection of
 * IterationProcedureElement items under "iterationProcedures" and one ExportProcedureElement under
 * "exportProcedure". LoadFrom rebuilds both children from the node's child nodes, and SaveTo
 * writes them back into matching child nodes. Clone copies both children into a new ExportElement,
 * and GetElement follows a list of path segments down into them. Parent links are maintained by
 * Initialize, by the ExportProcedure setter, and by the collection, which makes this element the
 * parent of each item added.
 */
using System.Collections.Generic;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ExportElement : IPXSynchronizationInstanceElement
	{
		///////////// Constructors /////////////////
	
		public ExportElement()
		{
			Initialize();
		}
		
		///////////// Methods /////////////////
	
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			// The collection's Parent is set immediately after creation because adding an item
			// throws while that Parent is null.
			this.m_IterationProcedures = new IterationProceduresElement();
			this.m_IterationProcedures.Parent = this;
			this.m_IterationProcedures.ElementName = "iterationProcedures";
			this.m_ExportProcedure = new ExportProcedureElement();
			// Both children are replaced on every Initialize, so earlier children are dropped.
			this.m_ExportProcedure.Parent = this;
		}
		
		public PXSynchronizationInstance Instance
		{
			// Goes through the interface to read Instance from the owning
			// PXSynchronizationInstance.
			get { return ((IPXSynchronizationInstanceElement)Parent).Instance; }
		}
	
		PXSynchronizationInstance m_Parent;
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		public PXSynchronizationInstance Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}
	
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return this.Parent; }
		}
		
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
	
		IterationProceduresElement m_IterationProcedures;
		public IterationProceduresElement IterationProcedures
		{
			get { return this.m_IterationProcedures; }
		}
	
		ExportProcedureElement m_ExportProcedure;
		public ExportProcedureElement ExportProcedure
		{
			get { return this.m_ExportProcedure; }
			// Null is refused, so ExportProcedure is never null after construction; each new value
			// is re-parented to this element.
			set { if (value == null) throw new System.ArgumentNullException("value"); this.m_ExportProcedure = value; this.m_ExportProcedure.Parent = this; }
		}
	
		public IterationProcedureElement AddIterationProcedure()
		{
			IterationProcedureElement result = new IterationProcedureElement();
			// Adding through the collection sets the new item's Parent to this element.
			this.m_IterationProcedures.Add(result);
			return result;
		}

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new System.ArgumentNullException("element");
	
			if (element.Type != "Export")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Export"));
			
			// Initialize swaps in empty children, so loading the same object twice does not
			// duplicate iteration procedures.
			Initialize();
			
			m_ElementName = element.Name;
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Child nodes with any other name are ignored.
				switch (childElement.Name)
				{
				case "iterationProcedures":
					foreach (PatternInstanceElement grandChildElement in childElement.Children)
					{
						IterationProcedureElement grandChild = new IterationProcedureElement();
						grandChild.LoadFrom(grandChildElement);
						this.IterationProcedures.Add(grandChild);
					}
					break;
				case "exportProcedure":
					ExportProcedureElement exportProcedure = new ExportProcedureElement();
					exportProcedure.LoadFrom(childElement);
					// Assigning through the property re-parents the loaded procedure to this
					// element.
					this.ExportProcedure = exportProcedure;
					break;
				}
			}
		}
		
		/// <summary>
		/// Saves the element to a pattern instance element
		/// </summary>
		/// <param name="element">Element to save data to</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
	
			if (element.Type != "Export")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Export"));
			
			element.Initialize();
			
			if (m_IterationProcedures != null)
			{
				foreach (IterationProcedureElement grandChild in this.IterationProcedures)
				{
					// Each item gets a new "iterationProcedure" node under the
					// "iterationProcedures" child, in collection order.
					PatternInstanceElement grandChildElement = element.Children["iterationProcedures"].Children.AddNewElement("iterationProcedure");
					grandChild.SaveTo(grandChildElement);
				}
			}
			if (m_ExportProcedure != null)
			{
				PatternInstanceElement childElement = element.Children["exportProcedure"];
				// The export procedure is written into the existing "exportProcedure" child node
				// rather than a newly added one.
				this.m_ExportProcedure.SaveTo(childElement);
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		public ExportElement Clone()
		{
			ExportElement clone = new ExportElement();
			foreach (IterationProcedureElement childElement in IterationProcedures)
			{
				clone.IterationProcedures.Add(childElement.Clone());
			}
			// Both children are cloned, so the copy shares no child objects with this element.
			clone.ExportProcedure = ExportProcedure.Clone();
			return clone;
		}
	
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}
	
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string type;
			int index;
			// ParseChildPath splits the first segment into a type and an index; removing that
			// segment consumes the caller's list as the lookup moves down the tree.
			PXSynchronizationInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);
			switch (type)
			{
			case "iterationProcedures":
				if (path.Count == 0)
				{
					// A path that stops at "iterationProcedures" returns the collection itself.
					return IterationProcedures;
				}
				string type2;
				int index2;
				PXSynchronizationInstance.ParseChildPath(path[0], out type2, out index2);
				// Only "iterationProcedure" is accepted beneath the collection; any other name
				// raises an exception showing both segments.
				if (type2 != "iterationProcedure")
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type + "/" + type2, GetType()));
				}
				path.RemoveAt(0);
				// Example: with two items, a segment parsed as "iterationProcedure" with index 1
				// continues into the second item with the rest of the path; index 2 or a negative
				// index yields null instead of an exception.
				if (IterationProcedures != null && index2 >= 0 && index2 < IterationProcedures.Count)
				{
					return IterationProcedures[index2].GetElement(path);
				}
				return null;
			case "exportProcedure":
				if (ExportProcedure != null)
				{
					// The remaining path goes to the export procedure, which resolves only when
					// nothing is left.
					return ExportProcedure.GetElement(path);
				}
				return null;
			default:
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, GetType()));
			}
		}
	
		public override string ToString()
		{
			return "Export";
		}
	
	}
	
}
