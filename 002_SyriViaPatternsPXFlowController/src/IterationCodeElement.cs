/*
 * Models the iteration-code node of a lines block: a Data string, an IterationLineNext number and
 * a documentation collection. Each scalar value is paired with an is-default flag. The setters
 * clear the flag, LoadFrom reads it back from the source element, and SaveTo writes an attribute
 * only when its flag is cleared. LoadFrom and SaveTo move the node to and from a
 * PatternInstanceElement of type IterationCode. Clone deep-copies the node, and GetElement follows
 * a list of child names down to the node or to one of its documentation contents.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Common.Helpers.Structure;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class IterationCodeElement : IPXFlowControllerInstanceElement
	{
		#region pattern

		protected string m_ElementName;

		private string m_Data;
		/// <summary>
		/// True while Data still holds its initial value or was loaded as a default. It decides
		/// whether SaveTo writes the data attribute.
		/// </summary>
		private bool m_IsDataDefault;
		private int m_IterationLineNext;
		private bool m_IsIterationLineNextDefault;

		private DocumentationElement m_Documentation;

		#endregion

		public IterationCodeElement()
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
			m_IterationLineNext = 0;
			m_IsIterationLineNextDefault = true;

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

		public int IterationLineNext
		{
			get { return m_IterationLineNext; }
			set
			{
				m_IterationLineNext = value; m_IsIterationLineNextDefault = false;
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

			if (element.Type != "IterationCode")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "IterationCode"));

			Initialize();

			m_ElementName = element.Name;

			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");
			m_IterationLineNext = element.Attributes.GetPropertyValue<int>("iterationLineNext");
			m_IsIterationLineNextDefault = element.Attributes.IsPropertyDefault("iterationLineNext");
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

			if (element.Type != "IterationCode")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "IterationCode"));

			// The target is cleared first, then flagged as serializing until the matching reset at
			// the end of this method.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "data", m_Data, m_IsDataDefault);
			SaveAttribute(element, "iterationLineNext", m_IterationLineNext, m_IsIterationLineNextDefault);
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

		public IterationCodeElement Clone()
		{
			IterationCodeElement clone = new IterationCodeElement();
			// Copying through the setters clears the clone's default flags, so saving the clone
			// writes data and iterationLineNext even if the source still held defaults. Parent,
			// ElementName and InternalPath are not copied.
			clone.Data = this.Data;
			clone.IterationLineNext = this.IterationLineNext;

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
			// content[1]] removes both segments and returns Documentation[1].GetElement of the now
			// empty list. An index outside the collection gives null, and any other child name
			// throws. The index parsed from the first segment is not used.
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
			return "Block Code Iteration";
		}
	}
}
