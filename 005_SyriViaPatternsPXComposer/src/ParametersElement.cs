using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// The parameters passed to a called object (component, embedded object or call).
	/// </summary>
	public class ParametersElement : IPXComposerInstanceElement
	{
		private BaseCollection<ParameterElement> m_Parameters;

		private DocumentationElement m_Documentation;
		private IPXComposerInstanceElement m_Parent;
		private string m_InternalPath;

		public ParametersElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			// A fresh collection replaces the old one, so LoadFrom, which calls this, drops any
			// parameters held before.
			m_Parameters = new BaseCollection<ParameterElement>();
			// Every item added, by LoadFrom or Clone, gets this element as its parent.
			m_Parameters.ItemAdded += Parameters_ItemAdded;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			// Throws NullReferenceException while no parent is set.
			get { return Parent.Instance; }
		}

		public IPXComposerInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		public IBaseCollection<ParameterElement> Parameters
		{
			get { return m_Parameters; }
		}

		void Parameters_ItemAdded(object sender, CollectionItemEventArgs<ParameterElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Parameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Parameters"));
			// Set before Initialize, which does not reset it.
			InternalPath = element.InternalPath;
			Initialize();

			foreach (PatternInstanceElement child in element.Children)
			{
				// Children other than parameter and documentation are skipped without error.
				switch (child.Name)
				{
					case "parameter":
						ParameterElement item = new ParameterElement();
						item.LoadFrom(child);
						// The parameter is fully loaded before Add, and Add makes this element its
						// parent.
						Parameters.Add(item);
						break;
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement doc = new DocumentationContentElement();
							doc.LoadFrom(content);
							Documentation.Add(doc);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Parameters")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Parameters"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Parameters are written in collection order, which is the order GetElement indexes
			// by.
			foreach (ParameterElement item in Parameters)
				item.SaveTo(element.Children.AddNewElement("parameter"));
			// Added only when there is content, so the lookup by name below always finds the node.
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			// The element records the path of the node it was last saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		public ParametersElement Clone()
		{
			ParametersElement result = new ParametersElement();

			// Add gives each cloned parameter the copy as its parent. The copy itself has no
			// parent or internal path.
			foreach (ParameterElement item in Parameters)
				result.Parameters.Add(item.Clone());
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			switch (childName)
			{
				case "parameter":
					// parameter[i] passes the rest of the path to the i-th parameter. An index out
					// of range gives null.
					if (index >= 0 && index < Parameters.Count)
						return Parameters[index].GetElement(path);
					return null;
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string contentName;
					PXComposerInstance.ParseChildPath(path[0], out contentName, out index);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
					path.RemoveAt(0);
					if (index >= 0 && index < Documentation.Count)
						return Documentation[index].GetElement(path);
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		public override string ToString()
		{
			return "Parameters";
		}
	}
}
