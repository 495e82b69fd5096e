/*
 * Represents one help paragraph as an ordered list of HelpContentElement items, each of which gets
 * this paragraph as its Parent through Contents_ItemAdded when it is added. LoadFrom and SaveTo
 * map the paragraph to and from a stored element of type "HelpParagraph" whose "content" children
 * hold the items. GetElement walks a path one content index further, and Clone copies the contents
 * onto a new paragraph.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Types;

namespace SyriVia.Patterns.PXWorkWith
{
	public class HelpParagraphElement : IPXWorkWithInstanceElement
	{
		#region Constructor

		public HelpParagraphElement()
		{
			Initialize();
		}

		#endregion

		#region IPXWorkWithInstanceElement implementation

		/// <summary>
		/// Creating a new contents collection drops any earlier items; LoadFrom relies on this to
		/// replace the contents rather than append to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Contents = new BaseCollection<HelpContentElement>();
			m_Contents.ItemAdded += new EventHandler<CollectionItemEventArgs<HelpContentElement>>(Contents_ItemAdded);
		}

		public PXWorkWithInstance Instance
		{
			// Delegates up the parent chain; while Parent is still null this throws
			// NullReferenceException.
			get { return Parent.Instance; }
		}

		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set
			{
				m_Parent = value;
			}
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Live collection; items added through it also get this paragraph as Parent.
		/// </summary>
		public IBaseCollection<HelpContentElement> Contents
		{
			get { return m_Contents; }
		}

		#endregion

		#region Add elements

		#region Contents

		/// <summary>
		/// Adds a new element describing a help content item to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public HelpContentElement AddHelpContent()
		{
			HelpContentElement newContent = new HelpContentElement();
			m_Contents.Add(newContent);
			return newContent;
		}

		private void Contents_ItemAdded(object sender, CollectionItemEventArgs<HelpContentElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#endregion

		#region Read and write

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// After the type check, the contents are rebuilt in stored order from children named
		/// "content"; children with other names are skipped without error, and the element name is
		/// kept for ElementName.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "HelpParagraph")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpParagraph"));
			}

			this.Initialize();
			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "content":
						HelpContentElement content = new HelpContentElement();
						content.LoadFrom(child);
						this.m_Contents.Add(content);
						break;
				}
			}
		}

		/// <summary>
		/// Writes one "content" child per item in collection order, which matches what LoadFrom
		/// reads back; the paragraph writes no attributes of its own.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "HelpParagraph")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpParagraph"));
			}

			element.Initialize();
			if (this.m_Contents != null)
			{
				foreach (HelpContentElement child in this.Contents)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("content");
					child.SaveTo(childElement);
				}
			}
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Clone and GetElements

		/// <summary>
		/// Clone this element
		/// </summary>
		/// <returns></returns>
		public HelpParagraphElement Clone()
		{
			// Adding each cloned item through Contents makes the new paragraph its Parent; the
			// copy itself has no Parent until one is assigned.
			HelpParagraphElement element = new HelpParagraphElement();
			foreach (HelpContentElement child in this.Contents)
			{
				element.Contents.Add(child.Clone());
			}

			return element;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		// Changes the path: removes the first element
		internal object GetElement(List<string> path)
		{
			//ajusta el path
			if (path.Count == 0)
			{
				// An empty path selects this paragraph. Otherwise only a content segment is
				// accepted, with its index counted within Contents; an out-of-range index yields
				// null, and any other type throws PatternInstanceException.
				return this;
			}

			string nodeType;
			int nodeIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out nodeType, out nodeIndex);
			path.RemoveAt(0);

			switch (nodeType)
			{
				case "content":
					if ((this.Contents != null) && (nodeIndex >= 0) && (nodeIndex < this.Contents.Count))
					{
						return this.Contents[nodeIndex].GetElement(path);
					}
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nodeType, this.GetType()));
			}
			return null;
		}

		#endregion

		public override string ToString()
		{
			return "HelpParagraph";
		}

		#region Private attributes

		protected string m_ElementName;

		#region Child elements
		/// <summary>
		/// Ordered store of this paragraph's content items.
		/// </summary>
		private BaseCollection<HelpContentElement> m_Contents;
		#endregion

		private IPXWorkWithInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion
	}
}
