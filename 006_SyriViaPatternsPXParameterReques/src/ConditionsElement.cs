/*
 * Holds the ordered list of condition entries under a level together with documentation entries,
 * and maps them to and from a pattern instance node of type "Conditions". Any condition added to
 * the collection gets this list as its Parent through the item-added event. LoadFrom resets and
 * then rebuilds the list from "condition" and "documentation" children. SaveTo clears the node and
 * writes the entries back in list order. GetElement resolves a path by consuming its first segment
 * and delegating the remainder to the chosen condition or documentation entry.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
	using System;
	using System.Collections.Generic;
	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;

	public class ConditionsElement : IPXParameterRequestInstanceElement
	{
		#region Fields

		protected string m_ElementName;
		private BaseCollection<ConditionElement> m_Conditions;
		private DocumentationElement m_Documentation;
		private LevelElement m_Parent;
		private string m_InternalPath;

		#endregion

		#region Constructor

		public ConditionsElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Conditions = new BaseCollection<ConditionElement>();
			// Hooked up right after the collection is created, so every condition added later is
			// attached to this list.
			m_Conditions.ItemAdded += Conditions_ItemAdded;
			m_Documentation = new DocumentationElement{ Parent = this, ElementName = "documentation" };
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Reaches the instance through the parent level, so this list must be attached before
		/// Instance is read.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}



		/// <summary>
		/// The live collection; direct adds also attach the condition through the item-added
		/// handler.
		/// </summary>
		public IBaseCollection<ConditionElement> Conditions
		{
			get { return m_Conditions; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
			
		}

		#endregion

		#region Modifiers

		/// <summary>
		/// Appends a new empty condition at the end and returns it already attached.
		/// </summary>
		public ConditionElement AddCondition()
		{
			ConditionElement c = new ConditionElement();
			m_Conditions.Add(c);
			return c;
		}

		private void Conditions_ItemAdded(object sender, CollectionItemEventArgs<ConditionElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement dc = new DocumentationContentElement();
			m_Documentation.Add(dc);
			return dc;
		}

		#endregion


		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#region File Serialization

		/// <summary>
		/// Checks the node type, resets all state, then loads "condition" children in node order
		/// and documentation content entries; other child names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Conditions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Conditions"));
			}

			// A fresh collection replaces the old one, so conditions held before loading are
			// discarded.
			Initialize();

			m_ElementName = element.Name;

			foreach (var child in element.Children)
			{
				switch (child.Name)
				{
					case "condition":
					{
						var c = new ConditionElement();
						c.LoadFrom(child);
						Conditions.Add(c);
						break;
					}

					case "documentation":
					{
						foreach (var child2 in child.Children)
						{
							var dc = new DocumentationContentElement();
							dc.LoadFrom(child2);
							Documentation.Add(dc);
						}
						break;
					}
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Conditions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Conditions"));
			}

			// The node is cleared first so that it ends up holding only the conditions and
			// documentation written here.
			element.Initialize();

			if (m_Conditions != null)
			{
				// One "condition" child per entry, in list order, which LoadFrom reads back in the
				// same order.
				foreach (var obj in Conditions)
				{
					var child = element.Children.AddNewElement("condition");
					obj.SaveTo(child);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// Only added when at least one entry exists, which guarantees the loop below
					// finds the node by name.
					element.Children.AddNewElement("documentation");
				}
				foreach (var dc in Documentation)
				{
					var child = element.Children["documentation"].Children.AddNewElement("content");
					dc.SaveTo(child);
				}
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion



		#region ICloneable Members

		/// <summary>
		/// Builds an independent copy: each condition and documentation entry is cloned, and the
		/// new conditions are attached to the new list by its handler.
		/// </summary>
		public ConditionsElement Clone()
		{
			var obj = new ConditionsElement();

			foreach (var child in Conditions)
			{
				obj.Conditions.Add(child.Clone());
			}
			foreach (var dc in Documentation)
			{
				obj.Documentation.Add(dc.Clone());
			}

			return obj;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion

		#region Code generation related

		/// <summary>
		/// An empty path returns this list; otherwise the first segment picks a child and is
		/// removed from the caller's list before the rest is passed down.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string curChildItem;
			int curChildIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out curChildItem, out curChildIndex);
			path.RemoveAt(0);

			switch (curChildItem)
			{
				case "condition":
					// A negative index or one at or past Count returns null; for example, index 0
					// on an empty list gives null.
					if (Conditions != null && curChildIndex >= 0 && curChildIndex < Conditions.Count)
					{
						return Conditions[curChildIndex].GetElement(path);
					}
					break;

				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						string curChildItem2;
						int curChildIndex2;
						PXParameterRequestInstance.ParseChildPath(path[0], out curChildItem2, out curChildIndex2);
						// Under documentation only "content" is a valid child name; any other name
						// throws.
						if (curChildItem2 != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem + "/" + curChildItem2, GetType()));
						}
						path.RemoveAt(0);
						if (Documentation != null && curChildIndex2 >= 0 && curChildIndex2 < Documentation.Count)
						{
							return Documentation[curChildIndex2].GetElement(path);
						}
					}
					break;

				default:
					// Unknown child names throw instead of returning null, which sets them apart
					// from a bad index.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem, GetType()));
			}

			return null;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return "Conditions";
		}

		#endregion
	}
}
