// Stand-in for the host IDE's API: the output window, written to standard output.
using System;
using System.IO;

namespace Artech.Architecture.Common.Services
{
	public partial class OutputService
	{
		public TextWriter Writer { get; set; } = Console.Out;
		/// <summary>
		/// Clear does nothing in this stub. In the IDE it empties the output window.
		/// </summary>
		public void Clear() { }
		public void AddLine(string text) => Writer.WriteLine(text);
		public void AddText(string text) => Writer.Write(text);
		public void AddErrorLine(string text) => Writer.WriteLine("error: " + text);
		public void AddWarningLine(string text) => Writer.WriteLine("warning: " + text);
		public void StartSection(string section) => Writer.WriteLine("== " + section);
		public void EndSection(string section, bool success) => Writer.WriteLine("== " + section + (success ? " succeeded" : " failed"));
	}

	public static partial class CommonServices
	{
		public static OutputService Output { get; } = new OutputService();
	}
}
