/*
 * Represents a "DeleteProcedure" node of a pattern instance as an object with no attributes,
 * keeping only the node's name and internal path. LoadFrom and SaveTo both reject nodes of any
 * other type. LoadFrom copies the node's name, while SaveTo resets the node and records its path.
 * GetElement ends every path lookup at this object. The owning ImportElement is set through the
 * internal Parent setter, and Instance depends on it.
 */
using System.Collections.Generic;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	public class DeleteProcedureElement : IPXSynchronizationInstanceElement
	{
		///////////// Constructors /////////////////
	
		public DeleteProcedureElement()
		{
			Initialize();
		}
		
		///////////// Methods /////////////////
	
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
		}
		
		public PXSynchronizationInstance Instance
		{
			// Delegates to the parent, so it requires Parent to be assigned first.
			get { return Parent.Instance; }
		}
	
		ImportElement m_Parent;
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		public ImportElement Parent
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
	
			// The type string must match exactly; anything else raises PatternInstanceException
			// with this class's full name.
			if (element.Type != "DeleteProcedure")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "DeleteProcedure"));
			
			// Restores "<Unknown>" before the node's name is copied in.
			Initialize();
			
			m_ElementName = element.Name;
		}
		
		/// <summary>
		/// Saves the element to a pattern instance element
		/// </summary>
		/// <param name="element">Element to save data to</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
	
			if (element.Type != "DeleteProcedure")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "DeleteProcedure"));
			
			// Resets the target node first; no attributes follow, because this element stores
			// none.
			element.Initialize();
			
			// The path is taken after the save, so it reflects the node just written.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Skips values that are still default or null, leaving the node's own defaults in
			// place.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		public DeleteProcedureElement Clone()
		{
			// The copy starts fresh: it has the "<Unknown>" name, no path and no parent.
			return new DeleteProcedureElement();
		}
	
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}
	
		internal object GetElement(List<string> path)
		{
			// Only an empty path resolves, to this object; any further segment is reported as a
			// missing child.
			if (path.Count == 0)
			{
				return this;
			}
			string type = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, GetType()));
		}
	
		public override string ToString()
		{
			return "Delete Procedure";
		}
	
	}
	
}
