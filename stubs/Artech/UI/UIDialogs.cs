// Stand-in for the host IDE's API: the IDE's tool windows, and the user at the modal forms a plug-in opens, who answers
// them from the host's command line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Artech.Architecture.UI.Framework.Services
{
	/// <summary>Tool windows are the loaded classes that carry the window's Guid.</summary>
	public partial class ToolWindowsService
	{
		public object CreateToolWindow(Guid id)
		{
			var type = Artech.Architecture.Common.Objects.LoadedTypes.Find(id, t => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(GuidAttribute), false));
			return type != null ? Activator.CreateInstance(type) : throw new ArgumentException("No tool window " + id);
		}

		public void FocusToolWindow(Guid id) { }
	}

	/// <summary>
	/// The user at a plug-in's own modal forms: once a form is shown, the next answer is typed into its first text box (or picks
	/// the row of its list that reads so) and the form is accepted; with no answer left it is cancelled. The host starts it (under Xvfb) before a command that opens a form.
	/// </summary>
	public static class ModalFormAnswers
	{
		static Queue<string> s_Answers;

		public static void AnswerFrom(Queue<string> answers)
		{
			if (s_Answers == null) Application.Idle += Answer;
			s_Answers = answers;
		}

		static void Answer(object sender, EventArgs e)
		{
			foreach (var form in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!form.Modal || !form.Visible || form.DialogResult != DialogResult.None) continue;
				if (s_Answers.Count == 0) { form.DialogResult = DialogResult.Cancel; continue; }
				var answer = s_Answers.Dequeue();
				var text = Controls(form).OfType<TextBox>().FirstOrDefault();
				if (text != null) text.Text = answer;
				var list = Controls(form).OfType<ListView>().FirstOrDefault();
				if (list != null) foreach (ListViewItem item in list.Items) item.Selected = item.Text == answer;
				if (form.AcceptButton != null) form.AcceptButton.PerformClick();
				else form.DialogResult = DialogResult.OK;
			}
		}

		static IEnumerable<Control> Controls(Control parent) =>
			parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
	}
}
