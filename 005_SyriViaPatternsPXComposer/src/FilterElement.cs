using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// The filter of a level: its conditions.
	/// </summary>
	public class FilterElement : IPXComposerInstanceElement
	{
		private BaseCollection<FilterConditionElement> m_Conditions;

		private DocumentationElement m_Documentation;
		private LevelElement m_Parent;
		private string m_InternalPath;

		public FilterElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces both collections, so conditions and documentation from an earlier load are
		/// dropped; the handler is attached to the new collection.
		/// </summary>
		public void Initialize()
		{
			m_Conditions = new BaseCollection<FilterConditionElement>();
			// Every item added, by LoadFrom or Clone, gets this element as its parent.
			m_Conditions.ItemAdded += Conditions_ItemAdded;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			get { return Parent.Instance; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		public IBaseCollection<FilterConditionElement> Conditions
		{
			get { return m_Conditions; }
		}

		void Conditions_ItemAdded(object sender, CollectionItemEventArgs<FilterConditionElement> e)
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
			if (element.Type != "Filter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Filter"));
			InternalPath = element.InternalPath;
			Initialize();

			// Children are read in document order, so the n-th "condition" child becomes
			// Conditions[n-1]; unknown names are skipped.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "condition":
						FilterConditionElement item = new FilterConditionElement();
						item.LoadFrom(child);
						Conditions.Add(item);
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
			if (element.Type != "Filter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Filter"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Conditions are written before documentation and in list order, so "condition[n]"
			// paths still point at the same item after reloading.
			foreach (FilterConditionElement item in Conditions)
				item.SaveTo(element.Children.AddNewElement("condition"));
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		public FilterElement Clone()
		{
			FilterElement result = new FilterElement();

			foreach (FilterConditionElement item in Conditions)
				result.Conditions.Add(item.Clone());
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
			// An empty path means this filter itself.
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			switch (childName)
			{
				case "condition":
					// "condition[n]" selects index n-1; out of range gives null, otherwise the
					// rest of the path is resolved by that condition.
					if (index >= 0 && index < Conditions.Count)
						return Conditions[index].GetElement(path);
					return null;
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string contentName;
					PXComposerInstance.ParseChildPath(path[0], out contentName, out index);
					// Under "documentation" only "content" segments are accepted.
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
					path.RemoveAt(0);
					if (index >= 0 && index < Documentation.Count)
						return Documentation[index].GetElement(path);
					return null;
			}
			// Any other child name throws.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		public override string ToString()
		{
			return "Filter";
		}
	}
}
