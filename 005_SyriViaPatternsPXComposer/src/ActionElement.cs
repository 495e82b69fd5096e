using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// An action of a level: its name, control, caption and what it calls, with its conditional calls, parameters and documentation.
	/// </summary>
	public class ActionElement : IPXComposerInstanceElement
	{
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_ControlType;
		private bool m_IsControlTypeDefault;
		private string m_Caption;
		private bool m_IsCaptionDefault;
		private string m_Tooltip;
		private bool m_IsTooltipDefault;
		private string m_Condition;
		private bool m_IsConditionDefault;
		private string m_CallType;
		private bool m_IsCallTypeDefault;
		private string m_Event;
		private bool m_IsEventDefault;
		private string m_Subroutine;
		private bool m_IsSubroutineDefault;
		private ActionConditionalCallsElement m_ConditionalCalls;
		private ParametersElement m_Parameters;

		private DocumentationElement m_Documentation;
		private ActionsElement m_Parent;
		private string m_InternalPath;

		public ActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// The eight strings reset to empty and default. Null ConditionalCalls and Parameters mean
		/// those children are absent. The documentation is rebuilt empty, with this action as its
		/// parent.
		/// </summary>
		public void Initialize()
		{
			m_Name = "";
			m_IsNameDefault = true;
			m_ControlType = "";
			m_IsControlTypeDefault = true;
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_Tooltip = "";
			m_IsTooltipDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_CallType = "";
			m_IsCallTypeDefault = true;
			m_Event = "";
			m_IsEventDefault = true;
			m_Subroutine = "";
			m_IsSubroutineDefault = true;
			m_ConditionalCalls = null;
			m_Parameters = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			// This walks up through the parents, so it throws a NullReferenceException while
			// Parent is unset.
			get { return Parent.Instance; }
		}

		public ActionsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; m_IsNameDefault = false; }
		}

		public string ControlType
		{
			get { return m_ControlType; }
			set { m_ControlType = value; m_IsControlTypeDefault = false; }
		}

		public string Caption
		{
			get { return m_Caption; }
			set { m_Caption = value; m_IsCaptionDefault = false; }
		}

		public string Tooltip
		{
			get { return m_Tooltip; }
			set { m_Tooltip = value; m_IsTooltipDefault = false; }
		}

		public string Condition
		{
			get { return m_Condition; }
			set { m_Condition = value; m_IsConditionDefault = false; }
		}

		public string CallType
		{
			get { return m_CallType; }
			set { m_CallType = value; m_IsCallTypeDefault = false; }
		}

		public string Event
		{
			get { return m_Event; }
			set { m_Event = value; m_IsEventDefault = false; }
		}

		public string Subroutine
		{
			get { return m_Subroutine; }
			set { m_Subroutine = value; m_IsSubroutineDefault = false; }
		}

		public ActionConditionalCallsElement ConditionalCalls
		{
			get { return m_ConditionalCalls; }
			// The new value is stored and then given this action as its parent, so assigning null
			// throws. These children cannot be cleared through the property.
			set { m_ConditionalCalls = value; m_ConditionalCalls.Parent = this; }
		}

		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			set { m_Parameters = value; m_Parameters.Parent = this; }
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
			if (element.Type != "Action")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Action"));
			InternalPath = element.InternalPath;
			// This resets after the path is taken. Documentation from a previous load is dropped,
			// and children missing from the element stay null.
			Initialize();

			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
			m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
			m_Caption = element.Attributes.GetPropertyValue<string>("caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
			m_Tooltip = element.Attributes.GetPropertyValue<string>("tooltip");
			m_IsTooltipDefault = element.Attributes.IsPropertyDefault("tooltip");
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_CallType = element.Attributes.GetPropertyValue<string>("callType");
			m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
			m_Event = element.Attributes.GetPropertyValue<string>("event");
			m_IsEventDefault = element.Attributes.IsPropertyDefault("event");
			m_Subroutine = element.Attributes.GetPropertyValue<string>("subroutine");
			m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");

			// Unknown child names are skipped. A repeated conditionalCalls or parameters child
			// replaces the earlier one, while documentation contents from repeated children
			// accumulate.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "conditionalCalls":
						ActionConditionalCallsElement calls = new ActionConditionalCallsElement();
						calls.LoadFrom(child);
						ConditionalCalls = calls;
						break;
					case "parameters":
						ParametersElement parameters = new ParametersElement();
						parameters.LoadFrom(child);
						Parameters = parameters;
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
			if (element.Type != "Action")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Action"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "controlType", m_ControlType, m_IsControlTypeDefault);
			SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
			SaveAttribute(element, "event", m_Event, m_IsEventDefault);
			SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
			if (m_ConditionalCalls != null)
				m_ConditionalCalls.SaveTo(element.Children.AddNewElement("conditionalCalls"));
			if (m_Parameters != null)
				m_Parameters.SaveTo(element.Children.AddNewElement("parameters"));
			// The documentation container is created only when there is content. The loop below
			// looks it up by name, and it runs only in that same case.
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		public ActionElement Clone()
		{
			ActionElement result = new ActionElement();
			// Copying through the setters marks every copied string non-default. A caption left at
			// its default "" in the source is therefore written as "" when the clone is saved.
			result.Name = Name;
			result.ControlType = ControlType;
			result.Caption = Caption;
			result.Tooltip = Tooltip;
			result.Condition = Condition;
			result.CallType = CallType;
			result.Event = Event;
			result.Subroutine = Subroutine;
			if (ConditionalCalls != null)
				result.ConditionalCalls = ConditionalCalls.Clone();
			if (Parameters != null)
				result.Parameters = Parameters.Clone();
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
			// The segment is split into a child name and an index. The caller's list is consumed
			// in place, so it is shorter after the call.
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			switch (childName)
			{
				case "conditionalCalls":
					if (ConditionalCalls != null)
						return ConditionalCalls.GetElement(path);
					// An absent optional child yields null. An unknown child name throws.
					return null;
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					return null;
				case "documentation":
					// The segment "documentation" on its own returns the collection. The next
					// segment must be named content, and its index selects the entry. An
					// out-of-range index returns null.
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
			return Name;
		}
	}
}
