// Stand-in for the host IDE's API: the yes/no question box. There is no IDE window: it takes its answer from the host's
// command line ("yes" or "no").
using System;
using Artech.Architecture.UI.Framework.Services;

namespace Artech.Common.Controls.Basic
{
	public static class StandardMessageBox
	{
		/// <summary>The question is shown; the next answer "yes" confirms it, anything else (or none) declines.</summary>
		public static bool Confirm(string message)
		{
			Console.WriteLine(message);
			var answers = UIServices.SelectObjectDialog.Answers;
			return answers.Count > 0 && string.Equals(answers.Dequeue(), "yes", StringComparison.OrdinalIgnoreCase);
		}
	}
}
