/*
 * Holds the ordered list of call entries under a level, plus its documentation entries, and maps
 * them to and from a pattern instance node of type "Calls". The collection's item-added event sets
 * each added call's Parent to this list, which is what lets a call reach the instance and its
 * model. LoadFrom rebuilds the list from "call" and "documentation" children, SaveTo writes them
 * back in list order, and GetElement descends into a call or documentation entry by path.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
	using System;
	using System.Collections.Generic;
	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;

	public class CallsElement : IPXParameterRequestInstanceElement
	{
		#region Fields

		protected string m_ElementName;
		private BaseCollection<CallElement> m_Calls;
		private DocumentationElement m_Documentation;
		private LevelElement m_Parent;
		private string m_InternalPath;

		#endregion

		#region Constructor

		public CallsElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Calls = new BaseCollection<CallElement>();
			// Subscribed before any item can be added, so each call added later, whether from
			// AddCall, LoadFrom or Clone, gets this list as its Parent.
			m_Calls.ItemAdded += Calls_ItemAdded;
			m_Documentation = new DocumentationElement{ Parent = this, ElementName = "documentation" };
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Walks up to the parent level, so it needs this list to be attached to a LevelElement.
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
		/// Exposes the live collection; adding to it directly also sets the Parent of the call.
		/// </summary>
		public IBaseCollection<CallElement> Calls
		{
			get { return m_Calls; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
			
		}

		#endregion

		#region Modifiers

		/// <summary>
		/// Creates an empty call, appends it to the end of the list and returns it; the item-added
		/// handler attaches it.
		/// </summary>
		public CallElement AddCall()
		{
			CallElement c = new CallElement();
			m_Calls.Add(c);
			return c;
		}

		private void Calls_ItemAdded(object sender, CollectionItemEventArgs<CallElement> e)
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
		/// Rebuilds the list from a "Calls" node after a type check and a full reset, appending
		/// calls in node order; children with other names are skipped.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Calls")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Calls"));
			}

			// Replaces the collection with a new one, so calls held before loading are dropped.
			Initialize();

			m_ElementName = element.Name;

			foreach (var child in element.Children)
			{
				switch (child.Name)
				{
					case "call":
					{
						var c = new CallElement();
						c.LoadFrom(child);
						Calls.Add(c);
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
			if (element.Type != "Calls")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Calls"));
			}

			// Clears the node, then writes one "call" child per entry in list order, followed by
			// documentation when there is any.
			element.Initialize();

			if (m_Calls != null)
			{
				foreach (var obj in Calls)
				{
					var child = element.Children.AddNewElement("call");
					obj.SaveTo(child);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// Created only when entries exist, so the lookup by name inside the loop
					// always succeeds.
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
		/// Deep-copies each call and documentation entry into a new list; the item-added handler
		/// sets each copied call's Parent to the new list.
		/// </summary>
		public CallsElement Clone()
		{
			var obj = new CallsElement();

			foreach (var child in Calls)
			{
				obj.Calls.Add(child.Clone());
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
		/// Consumes the first path segment and delegates the rest; an empty path returns this list,
		/// and an unknown child name throws.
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
				case "call":
					// For example, index 2 with two calls is out of range and the method returns
					// null.
					if (Calls != null && curChildIndex >= 0 && curChildIndex < Calls.Count)
					{
						return Calls[curChildIndex].GetElement(path);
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
						if (curChildItem2 != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem + "/" + curChildItem2, GetType()));
						}
						path.RemoveAt(0);
						// Only "content" entries are accepted under documentation; an index
						// outside the entries yields null.
						if (Documentation != null && curChildIndex2 >= 0 && curChildIndex2 < Documentation.Count)
						{
							return Documentation[curChildIndex2].GetElement(path);
						}
					}
					break;

				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem, GetType()));
			}

			return null;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return "Calls";
		}

		#endregion
	}
}
