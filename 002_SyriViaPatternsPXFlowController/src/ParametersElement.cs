/*
 * Holds the parameter list of an action together with its documentation entries, following the
 * same load, save, clone and path pattern as ActionElement but with no attributes of its own.
 * LoadFrom rebuilds ParameterElement children from "parameter" nodes, and SaveTo writes them back
 * ahead of any documentation node. Each parameter added to the collection gets this element as
 * Parent through the ItemAdded hook. Instance is reached through Parent, which the owning action
 * sets when this element is assigned to its Parameters property.
 */
using System;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXFlowController
{
	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;

	public class ParametersElement : IPXFlowControllerInstanceElement
	{
		#region members

		protected string m_ElementName;
		private BaseCollection<ParameterElement> m_Parameters;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Typed as the interface, so any instance element can own a parameter list.
		/// ActionElement.Parameters sets it.
		/// </summary>
		private IPXFlowControllerInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion

		#region creation

		public ParametersElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Replaces both containers with empty ones, so any previous parameters and documentation
		/// are dropped. LoadFrom calls this before reading children.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Parameters = new BaseCollection<ParameterElement>();
			// Every parameter added through AddParameter, LoadFrom or Clone gets its Parent set by
			// this handler.
			m_Parameters.ItemAdded += Parameters_ItemAdded;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region instance

		/// <summary>
		/// Delegates to the parent, so it works only after this element has been attached to an
		/// action.
		/// </summary>
		public PXFlowControllerInstance Instance { get { return Parent.Instance; } }

		public IPXFlowControllerInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent { get { return Parent; } }

		#endregion
		#region properties

		internal string ElementName { get { return m_ElementName; } }

		#endregion
		#region parameters


		public IBaseCollection<ParameterElement> Parameters { get { return m_Parameters; } }

		public ParameterElement AddParameter()
		{
			var item = new ParameterElement();
			m_Parameters.Add(item);
			return item;
		}

		private void Parameters_ItemAdded(Object sender, CollectionItemEventArgs<ParameterElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion
		#region documentation

		public DocumentationElement Documentation { get { return m_Documentation; } }

		public DocumentationContentElement AddDocumentationContent()
		{
			var element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}

		#endregion
		#region serialization

		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }

		/// <summary>
		/// Rebuilds the list from an element of type "Parameters": resets state, then loads
		/// "parameter" and "documentation" children in document order. Other child names are
		/// ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Parameters")
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName,
					"Parameters"));

			Initialize();

			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
				switch (child.Name)
				{
					case "parameter":
						{
							var item = new ParameterElement();
							item.LoadFrom(child);
							// Adding through the collection sets the parameter's Parent via the
							// ItemAdded hook.
							Parameters.Add(item);
							break;
						}
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							var item = new DocumentationContentElement();
							item.LoadFrom(content);
							Documentation.Add(item);
						}
						break;
				}
		}

		/// <summary>
		/// Clears the target, then writes one "parameter" node per entry in collection order,
		/// followed by a "documentation" node only when entries exist.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Parameters")
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName,
					"Parameters"));

			element.Initialize();

			if (m_Parameters != null)
				foreach ( var parameter in Parameters )
				{
					var item = element.Children.AddNewElement("parameter");
					parameter.SaveTo(item);
				}


			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach ( var content in Documentation )
				{
					var item = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(item);
				}
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, Boolean isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		#endregion
		#region methods

		/// <summary>
		/// Produces a detached copy with no Parent. Parameters and documentation entries are cloned
		/// one by one, and the hook adopts each cloned parameter.
		/// </summary>
		public ParametersElement Clone()
		{
			var clone = new ParametersElement();

			foreach (var item in Parameters)
				clone.Parameters.Add(item.Clone());

			foreach (var item in Documentation)
				clone.Documentation.Add(item.Clone());

			return clone;
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's path list segment by segment. An out-of-range "parameter" index
		/// gives null, a "documentation" segment resolves as in ActionElement, and any other name
		/// throws PatternInstanceException.
		/// </summary>
		internal Object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childName;
			Int32 index;
			PXFlowControllerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);

			switch (childName)
			{
				case "parameter":
					if (Parameters != null && index >= 0 && index < Parameters.Count)
						return Parameters[index].GetElement(path);
					return null;
				case "documentation":
					if (path.Count == 0)
						return Documentation;

					string grandchildName;
					Int32 grandchildIndex;
					PXFlowControllerInstance.ParseChildPath(path[0], out grandchildName, out grandchildIndex);

					if (grandchildName != "content")
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + @"/" + grandchildName, GetType()));

					path.RemoveAt(0);

					if (Documentation != null && grandchildIndex >= 0 && grandchildIndex < Documentation.Count)
						return Documentation[grandchildIndex].GetElement(path);
					return null;
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		/// <summary>
		/// Returns a fixed label whatever the contents.
		/// </summary>
		public override string ToString()
		{
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "Parameters");
		}

		#endregion
	}
}
