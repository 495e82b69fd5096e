/*
 * Holds the conditional calls and documentation that sit under a prompt rule element, and converts
 * them to and from a pattern instance element tree. Any call added to the collection, whether
 * through the Add methods, LoadFrom or Clone, gets this object as its parent through the ItemAdded
 * handler, which is how each call reaches the owning instance. LoadFrom resets state and rebuilds
 * from "conditionalCall" and "documentation" children, and SaveTo writes them back in that order.
 * GetElement resolves a path of segments to a nested element.
 */
using System;
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	public class PromptConditionalCallsElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		BaseCollection<PromptConditionalCallElement> m_ConditionalCalls;
		DocumentationElement m_Documentation;
		// Contained
		PromptRuleElement m_Parent;
		string m_InternalPath;

		#region Constructor & framework initialization method(s)

		public PromptConditionalCallsElement()
		{
			this.Initialize();
		}

		public void Initialize()
		{
			// Placeholder name kept until LoadFrom copies the element's own name.
			m_ElementName = "<Unknown>";

			m_ConditionalCalls = new BaseCollection<PromptConditionalCallElement>();
			// Hooking ItemAdded here means every call added later gets its Parent set to this
			// object without the caller doing it.
			m_ConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<PromptConditionalCallElement>>(ConditionalCalls_ItemAdded);

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion

		#region Public Properties

		public PXWorkWithInstance Instance
		{
			// Resolves through the parent chain, so Parent must be assigned first; with no parent,
			// reading this throws a NullReferenceException.
			get { return ((IPXWorkWithInstanceElement)m_Parent).Instance; }
		}

		public PromptRuleElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public IBaseCollection<PromptConditionalCallElement> ConditionalCalls
		{
			get { return m_ConditionalCalls; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		#endregion

		#region Public Methods

		public PromptConditionalCallElement AddPromptConditionalCall()
		{
			PromptConditionalCallElement promptConditionalCall = new PromptConditionalCallElement();
			m_ConditionalCalls.Add(promptConditionalCall);
			return promptConditionalCall;
		}
		public PromptConditionalCallElement AddPromptConditionalCall(WebPanel gxObject)
		{
			PromptConditionalCallElement promptConditionalCall = new PromptConditionalCallElement(gxObject);
			m_ConditionalCalls.Add(promptConditionalCall);
			return promptConditionalCall;
		}
		public PromptConditionalCallElement FindPromptConditionalCall(WebPanel gxObject)
		{
			return this.ConditionalCalls.Find(delegate(PromptConditionalCallElement promptConditionalCallElement)
			{
				// Both sides are cast to KBObject so the comparison uses KBObject's equality
				// rather than WebPanel's.
				return ((KBObject)promptConditionalCallElement.GxObject == (KBObject)gxObject);
			});
		}

		void ConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<PromptConditionalCallElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement cnt = new DocumentationContentElement();
			this.m_Documentation.Add(cnt);
			return cnt;
		}
		#endregion

		#region Path Properties

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Serialization helpers

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			// The path is copied before the type check, so it is updated even when the check then
			// throws.
			this.InternalPath = element.InternalPath;

			if (element.Type != "PromptConditionalCalls")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "PromptConditionalCalls"));

			// Re-initializing drops any existing calls and documentation, so loading replaces the
			// contents instead of appending, and the new collection gets its ItemAdded handler
			// again.
			this.Initialize();

			// Load instance name, if any
			m_ElementName = element.Name;

			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Children with any other name are skipped without error.
				switch (childElement.Name)
				{
					case "conditionalCall":
						PromptConditionalCallElement promptConditionalCall = new PromptConditionalCallElement();
						promptConditionalCall.LoadFrom(childElement);
						this.ConditionalCalls.Add(promptConditionalCall);
						break;
					case "documentation":
						foreach (PatternInstanceElement patternInstanceElement in childElement.Children)
						{
							DocumentationContentElement cnt = new DocumentationContentElement();
							cnt.LoadFrom(patternInstanceElement);
							this.Documentation.Add(cnt);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PromptConditionalCalls")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "PromptConditionalCalls"));

			element.Initialize();

			if (m_ConditionalCalls != null)
			{
				foreach (PromptConditionalCallElement promptConditionalCall in this.ConditionalCalls)
				{
					PatternInstanceElement newpromptConditionalCallElement = element.Children.AddNewElement("conditionalCall");
					promptConditionalCall.SaveTo(newpromptConditionalCallElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content; the loop below
				// looks it up by name and runs only when Count is above zero, so the lookup always
				// finds it.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");

				foreach (DocumentationContentElement cnt in this.Documentation)
				{
					PatternInstanceElement cntElement = element.Children["documentation"].Children.AddNewElement("content");
					cnt.SaveTo(cntElement);
				}
			}

			// The path is read back from the element after saving, so it reflects where the data
			// was written.
			this.InternalPath = element.InternalPath;
			((PropertiesObject)element.Attributes).SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{			
			// Nothing is written for default or null values, so the attribute stays absent rather
			// than being stored explicitly.
			if (!isAttDefault && attValue != null)
				((PropertiesObject)element.Attributes)[attName] = attValue;
		}
		#endregion

		#region Public methods
		public PromptConditionalCallsElement Clone()
		{
			// Calls and documentation entries are copied through their own Clone methods, but the
			// element name, parent and internal path are not; the cloned calls become children of
			// the new object through its ItemAdded handler.
			PromptConditionalCallsElement x = new PromptConditionalCallsElement();

			foreach (PromptConditionalCallElement element in this.ConditionalCalls)
			{
				x.ConditionalCalls.Add(element.Clone());
			}

			foreach (DocumentationContentElement cnt in this.Documentation)
			{
				x.Documentation.Add(cnt.Clone());
			}

			return x;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region Overrides

		internal object GetElement(List<string> path)
		{
			// An empty path means this element itself is the target.
			if (path.Count == 0)
				return this;

			string child;
			int pos;
			PXWorkWithInstance.ParseChildPath(path[0], out child, out pos);
			// The path list is consumed in place, so the caller's list is shorter after the call.
			path.RemoveAt(0);

			switch (child)
			{
				case "conditionalCall":
					// An index out of range falls through to return null, while an unknown child
					// name throws.
					if (this.ConditionalCalls != null && pos >= 0 && pos < this.ConditionalCalls.Count)
						return (this.ConditionalCalls[pos]).GetElement(path);
					break;
				case "documentation":
					// A path that ends at "documentation" returns the whole block; otherwise the
					// next segment must be "content" with an index, and any remaining segments go
					// to that entry's own GetElement.
					if (path.Count == 0)
						return this.Documentation;
					{
						string childcnt;
						int poscnt;
						PXWorkWithInstance.ParseChildPath(path[0], out childcnt, out poscnt);
						if (childcnt != "content")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", child + "/" + childcnt, GetType()));
						path.RemoveAt(0);
						if (this.Documentation != null && poscnt >= 0 && poscnt < this.Documentation.Count)
							return Documentation[poscnt].GetElement(path);
					}
					break;
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", child, GetType()));
			}

			return null;
		}

		public override string ToString()
		{
			// Fixed display text, independent of the element name or contents.
			return "Conditional Calls";
		}
		#endregion
	}
}
