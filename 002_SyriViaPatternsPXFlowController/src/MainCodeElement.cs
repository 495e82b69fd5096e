/*
 * Models the main-code node of a lines block: a Data string with an is-default flag and a
 * documentation collection. It matches the iteration-code node but has no IterationLineNext value.
 * LoadFrom reads a PatternInstanceElement of type MainCode and SaveTo writes one, with the data
 * attribute written only when it was set or loaded as non-default. Clone copies the data and
 * documentation, and GetElement resolves documentation/content[#] paths.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Common.Helpers.Structure;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class MainCodeElement : IPXFlowControllerInstanceElement
	{
		#region pattern

		protected string m_ElementName;

		private string m_Data;
		/// <summary>
		/// True while Data still holds its initial empty string or was loaded as a default. SaveTo
		/// writes data only when this is false.
		/// </summary>
		private bool m_IsDataDefault;

		private DocumentationElement m_Documentation;

		#endregion

		public MainCodeElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Resets every field and creates a new, empty documentation collection. Because LoadFrom
		/// calls this, any content held before a load is dropped.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Data = "";
			m_IsDataDefault = true;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXFlowControllerInstance Instance
		{
			// Resolves the instance through the owning lines block, so Parent must be assigned
			// first.
			get { return ((IPXFlowControllerInstanceElement)this.Parent).Instance; }
		}

		private LinesBlockElement m_Parent;
		public LinesBlockElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Data
		{
			get { return m_Data; }
			set
			{
				m_Data = value;
				m_IsDataDefault = false;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
			m_Documentation.Add(newDocumentationContent);
			return newDocumentationContent;
		}

		#region import / export

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			// InternalPath is copied before the type check, so it changes even when the check then
			// throws.
			this.InternalPath = element.InternalPath;

			if (element.Type != "MainCode")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "MainCode"));

			Initialize();

			m_ElementName = element.Name;

			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");
			// Only a child named documentation is read. Each of its children becomes a
			// DocumentationContentElement, and any other child name is ignored.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement documentationChild in child.Children)
						{
							DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
							newDocumentationContent.LoadFrom(documentationChild);
							this.Documentation.Add(newDocumentationContent);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "MainCode")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "MainCode"));

			// The target is cleared first, then flagged as serializing until the matching reset at
			// the end of this method.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "data", m_Data, m_IsDataDefault);

			if (m_Documentation != null)
			{
				// The documentation child is created only when there is content, and the loop
				// below looks it up by name. With zero contents nothing is written.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");

				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(contentElement);
				}
			}
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Values still at their default, and null values, are skipped, so the attribute stays
			// as element.Initialize left it.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		public MainCodeElement Clone()
		{
			MainCodeElement clone = new MainCodeElement();
			// Copying through the setter clears the clone's default flag, so saving the clone
			// writes data even if the source still held the default. Parent, ElementName and
			// InternalPath are not copied.
			clone.Data = this.Data;

			foreach (DocumentationContentElement documentationContent in this.Documentation)
				clone.Documentation.Add(documentationContent.Clone());

			return clone;
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return this.Clone();
		}

		#region GetElement

		/// <param name="path">A List containing the names (sometimes suffixed with '[#]' where # is the index of the child) of the elements in the path to this element.</param>
		internal object GetElement(List<string> path)
		{
			// Consumes segments from the front of the caller's list. For example, [documentation,
			// content[0]] removes both segments and returns Documentation[0].GetElement of the
			// empty remainder. An index outside the collection gives null, and any name other than
			// documentation, or an item name other than content, throws.
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			PXFlowControllerInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
				case "documentation":
					if (path.Count == 0)
						return this.Documentation;
					else
					{
						string subChildName;
						int subChildIndex;
						PXFlowControllerInstance.ParseChildPath(path[0], out subChildName, out subChildIndex);
						if (subChildName != "content")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + subChildName, this.GetType()));
						path.RemoveAt(0);
						if (this.Documentation != null && subChildIndex >= 0 && subChildIndex < this.Documentation.Count)
							return this.Documentation[subChildIndex].GetElement(path);
						else
							return null;
					}
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}

		#endregion

		public override string ToString()
		{
			// A fixed label that does not depend on the node's values.
			return "Block Code Main";
		}
	}
}
