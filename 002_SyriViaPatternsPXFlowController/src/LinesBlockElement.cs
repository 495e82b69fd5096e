/*
 * Models one lines block of the flow controller. It has a LineFrom number with an is-default flag,
 * an optional iteration-code node, a required main-code node, and collections of actions, confirms
 * and documentation contents. Children get this block as their parent in Initialize, in the
 * IterationCode and MainCode setters, or, for actions, through the ActionsElement ItemAdded
 * handler. LoadFrom rebuilds the whole tree from a PatternInstanceElement of type LinesBlock by
 * dispatching on child names, SaveTo writes it back, Clone deep-copies it through each child's
 * Clone, and GetElement resolves paths such as actions/action[2] to a node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXFlowController
{
	public class LinesBlockElement : IPXFlowControllerInstanceElement
	{
		#region pattern

		protected string m_ElementName;

		private int m_LineFrom;
		/// <summary>
		/// True while LineFrom still holds its initial value or was loaded as a default. SaveTo
		/// writes lineFrom only when this is false.
		/// </summary>
		private bool m_IsLineFromDefault;
		/// <summary>
		/// Null unless it is set or loaded. Clone, SaveTo and GetElement each test for null before
		/// using it.
		/// </summary>
		private IterationCodeElement m_IterationCode;
		private MainCodeElement m_MainCode;
		private ActionsElement m_Actions;
		private ConfirmsElement m_Confirms;
		private DocumentationElement m_Documentation;
		#endregion

		public LinesBlockElement()
		{
			Initialize();
		}

		/// <summary>
		/// Recreates every child collection and the main-code node, and leaves IterationCode null.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_LineFrom = 0;
			m_IsLineFromDefault = true;
			m_IterationCode = null;
			m_MainCode = new MainCodeElement();
			m_MainCode.Parent = this;

			// Actions.Parent must be set before any action is added, because the ActionsElement
			// ItemAdded handler throws when its parent is null.
			m_Actions = new ActionsElement();
			m_Actions.Parent = this;
			m_Actions.ElementName = "actions";

			m_Confirms = new ConfirmsElement();
			m_Confirms.Parent = this;
			m_Confirms.ElementName = "confirms";

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXFlowControllerInstance Instance
		{
			// Needs Parent to be assigned. The instance is taken from whatever element owns this
			// block.
			get { return this.Parent.Instance; }
		}

		private IPXFlowControllerInstanceElement m_Parent;
		public IPXFlowControllerInstanceElement Parent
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

		public int LineFrom
		{
			get { return m_LineFrom; }
			set
			{
				m_LineFrom = value; m_IsLineFromDefault = false;
			}
		}

		public IterationCodeElement IterationCode
		{
			get { return m_IterationCode; }
			// Assigning a node also makes this block that node's parent.
			set
			{
				m_IterationCode = value;
				m_IterationCode.Parent = this;
			}
		}

		public MainCodeElement MainCode
		{
			get { return m_MainCode; }
			set
			{
				// Unlike IterationCode, MainCode rejects null, so a block always has a main-code
				// node.
				if (value == null)
					throw new ArgumentNullException("value");

				m_MainCode = value;
				m_MainCode.Parent = this;
			}
		}

		public ActionsElement Actions
		{
			get { return m_Actions; }
		}

		public ConfirmsElement Confirms
		{
			get { return m_Confirms; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Adding to Actions fires ItemAdded, which sets the new action's Parent to this block.
		/// </summary>
		public ActionElement AddAction()
		{
			ActionElement newAction = new ActionElement();
			m_Actions.Add(newAction);
			return newAction;
		}

		public ActionElement AddAction(string name)
		{
			ActionElement newAction = new ActionElement(name);
			m_Actions.Add(newAction);
			return newAction;
		}

		/// <summary>
		/// Same search as ActionsElement.FindAction: the first action whose Name equals name.
		/// </summary>
		public ActionElement FindAction(string name)
		{
			return Actions.Find(delegate(ActionElement actionElement) { return actionElement.Name == name; });
		}

		public ConfirmElement AddConfirm()
		{
			ConfirmElement newConfirm = new ConfirmElement();
			m_Confirms.Add(newConfirm);
			return newConfirm;
		}

		public ConfirmElement AddConfirm(string name)
		{
			ConfirmElement newConfirm = new ConfirmElement(name);
			m_Confirms.Add(newConfirm);
			return newConfirm;
		}

		public ConfirmElement FindConfirm(string name)
		{
			return Confirms.Find(delegate(ConfirmElement confirmElement) { return confirmElement.Name == name; });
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

			if (element.Type != "LinesBlock")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "LinesBlock"));

			// Initialize discards the existing children, so a load replaces the block's content
			// rather than merging into it.
			Initialize();

			m_ElementName = element.Name;

			m_LineFrom = element.Attributes.GetPropertyValue<int>("lineFrom");
			m_IsLineFromDefault = element.Attributes.IsPropertyDefault("lineFrom");
			// Dispatches on the child name, and unknown names are ignored. If there is no
			// iterationCode child, IterationCode stays null. Children go through the property
			// setters or Add, so loaded actions get this block as their parent.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "iterationCode":
						IterationCodeElement newIterationCode = new IterationCodeElement();
						newIterationCode.LoadFrom(child);
						this.IterationCode = newIterationCode;
						break;
					case "mainCode":
						MainCodeElement newMainCode = new MainCodeElement();
						newMainCode.LoadFrom(child);
						this.MainCode = newMainCode;
						break;
					case "actions":
						foreach (PatternInstanceElement actionChild in child.Children)
						{
							ActionElement newAction = new ActionElement();
							newAction.LoadFrom(actionChild);
							this.Actions.Add(newAction);
						}
						break;
					case "confirms":
						foreach (PatternInstanceElement confirmChild in child.Children)
						{
							ConfirmElement newConfirm = new ConfirmElement();
							newConfirm.LoadFrom(confirmChild);
							this.Confirms.Add(newConfirm);
						}
						break;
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

			if (element.Type != "LinesBlock")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "LinesBlock"));

			// The target is cleared first, then flagged as serializing until the matching reset at
			// the end of this method.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "lineFrom", m_LineFrom, m_IsLineFromDefault);
			// An iterationCode child is written only when an iteration-code node is present.
			if (m_IterationCode != null)
			{
				PatternInstanceElement iterationCodeElement = element.Children.AddNewElement("iterationCode");
				m_IterationCode.SaveTo(iterationCodeElement);
			}
			if (m_MainCode != null)
			{
				PatternInstanceElement mainCodeElement = element.Children["mainCode"];
				m_MainCode.SaveTo(mainCodeElement);
			}
			if (m_Actions != null)
			{
				// Each collection child (actions, confirms, documentation) is created only when
				// the collection has items. The loop then looks it up by name and adds one child
				// per item, in collection order. An empty collection writes nothing.
				if (m_Actions.Count > 0)
					element.Children.AddNewElement("actions");

				foreach (ActionElement action in this.Actions)
				{
					PatternInstanceElement actionElement = element.Children["actions"].Children.AddNewElement("action");
					action.SaveTo(actionElement);
				}
			}
			if (m_Confirms != null)
			{
				if (m_Confirms.Count > 0)
					element.Children.AddNewElement("confirms");

				foreach (ConfirmElement confirm in this.Confirms)
				{
					PatternInstanceElement confirmElement =  element.Children["confirms"].Children.AddNewElement("confirm");
					confirm.SaveTo(confirmElement);
				}
			}
			if (m_Documentation != null)
			{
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
			// Values still at their default, and null values, are skipped.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		public LinesBlockElement Clone()
		{
			LinesBlockElement clone = new LinesBlockElement();
			// Setting LineFrom through its setter marks it non-default in the clone, so a saved
			// clone always carries lineFrom. The clone's own Parent, ElementName and InternalPath
			// are left unset.
			clone.LineFrom = this.LineFrom;
			if (this.IterationCode != null)
				clone.IterationCode = this.IterationCode.Clone();

			// Children are cloned one by one and attached through setters or Add, so the cloned
			// action elements point to the clone as their parent.
			clone.MainCode = this.MainCode.Clone();

			foreach (ActionElement action in this.Actions)
				clone.Actions.Add(action.Clone());

			foreach (ConfirmElement confirm in this.Confirms)
				clone.Confirms.Add(confirm.Clone());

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
			// Consumes segments from the front of the caller's list. For example, [actions,
			// action[2], …] removes both segments and passes the rest to Actions[2].GetElement,
			// while a path of only [actions] returns the collection itself. A wrong item name
			// throws, and an index below zero or at or past Count gives null.
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			PXFlowControllerInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
				case "iterationCode":
					// iterationCode and mainCode take no item segment. The remaining path goes
					// straight to the child, or null is returned when the child is absent.
					if (this.IterationCode != null)
						return this.IterationCode.GetElement(path);
					else
						return null;
				case "mainCode":
					if (this.MainCode != null)
						return this.MainCode.GetElement(path);
					else
						return null;
				case "actions":
					if (path.Count == 0)
						return this.Actions;
					else
					{
						string subChildName;
						int subChildIndex;
						PXFlowControllerInstance.ParseChildPath(path[0], out subChildName, out subChildIndex);
						if (subChildName != "action")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + subChildName, this.GetType()));
						path.RemoveAt(0);
						if (this.Actions != null && subChildIndex >= 0 && subChildIndex < this.Actions.Count)
							return this.Actions[subChildIndex].GetElement(path);
						else
							return null;
					}
				case "confirms":
					if (path.Count == 0)
						return this.Confirms;
					else
					{
						string subChildName;
						int subChildIndex;
						PXFlowControllerInstance.ParseChildPath(path[0], out subChildName, out subChildIndex);
						if (subChildName != "confirm")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + subChildName, this.GetType()));
						path.RemoveAt(0);
						if (this.Confirms != null && subChildIndex >= 0 && subChildIndex < this.Confirms.Count)
							return this.Confirms[subChildIndex].GetElement(path);
						else
							return null;
					}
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
			return String.Format(CultureInfo.CurrentCulture, "Lines Block (line {0})", this.LineFrom);
		}
	}
}
