/*
 * Typed list of ActionButton objects over an ArrayList. Its queries stop at the first matching
 * button, and its HTML builders join each button's output in list order.
 */
using System;
using System.Collections;
using Artech.Common.Properties;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	public class ActionButtons : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		public ActionButton this[int index]
		{
			// Add, Insert and this setter accept only ActionButton, so the cast holds for every
			// item put in through this class.
			get { return (ActionButton)m_List[index]; }
			set { m_List[index] = value; }
		}

		/// <summary>
		/// An empty condition string means no condition, and an empty list returns false.
		/// </summary>
		public bool HasActionConditions()
		{
			foreach (ActionButton aButton in this)
				if (aButton.Condition != "")
					return true;

			return false;
		}

		public bool HasActionConditionsOnLoad()
		{
			foreach (ActionButton aButton in this)
				if (aButton.HasConditionOnLoad())
					return true;

			return false;
		}

		public bool HasCancelAction()
		{
			foreach (ActionButton aButton in this)
				if (aButton.IsCancelAction())
					return true;

			return false;
		}

		public string PostCodeToHtml()
		{
			string sHtml = "";

			foreach (ActionButton aButton in this)
				sHtml += aButton.PostCodeToHtml();

			return sHtml;
		}

		/// <summary>
		/// With the BorderProgrammingStyle PXTools, the buttons sit in one table row, one
		/// theme-styled cell each. Any other style just joins the buttons' HTML line by line.
		/// </summary>
		public string ToHtml()
		{
			string sHtml = "";

			string styleProg = GlobalConfigGeneral.Config.Form("BorderProgrammingStyle");
			if (styleProg == "PXTools")
			{
				sHtml += PXTForm.BeginTable("", GlobalComposerConfig.Config.Theme("ButtonsTable"), 0, 0, "none", 0);
				sHtml += PXTForm.Tag("TR");
			}

			foreach (ActionButton aButton in this)
			{
				if (styleProg == "PXTools")
					sHtml += PXTForm.Tag("TD class=\"" + GlobalComposerConfig.Config.Theme("ButtonsCell") + "\"");
				sHtml += aButton.ToHtml() + "\r\n";
				if (styleProg == "PXTools")
					sHtml += PXTForm.Tag("/TD");
			}

			if (styleProg == "PXTools")
			{
				sHtml += PXTForm.Tag("/TR");
				sHtml += WebForm.EndTable();
			}
			return sHtml;
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		/// <summary>
		/// Returns the index at which the button was stored, as ArrayList.Add does.
		/// </summary>
		public int Add(ActionButton value)
		{
			return m_List.Add(value);
		}

		public void Insert(int index, ActionButton value)
		{
			m_List.Insert(index, value);
		}

		public bool Contains(ActionButton value)
		{
			return m_List.Contains(value);
		}

		public int IndexOf(ActionButton value)
		{
			return m_List.IndexOf(value);
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public void Remove(ActionButton value)
		{
			m_List.Remove(value);
		}

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}
	}
}
