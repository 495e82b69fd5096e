using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	/// <summary>
	/// An action of a level whose control is an event ("Event" control type): it has no button,
	/// only the event it runs.
	/// </summary>
	public class ActionEvent : ActionGeneral
	{
		public ActionEvent(string aName, XmlNode aNode, KBModel model) : base(aName, ActionType.Event, aNode, model)
		{
			m_Description = m_Caption;
		}

		public static ActionEvents AllActions(XmlNode node, KBModel model)
		{
			ActionEvents actions = new ActionEvents();
			foreach (XmlNode action in node.SelectNodes("actions/action[@controlType='Event']"))
				actions.Add(new ActionEvent(Global.NodeName(action), action, model));
			return actions;
		}
	}
}
