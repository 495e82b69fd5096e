// Stand-in for NSIS's makensisw.exe, the Windows front end of the NSIS compiler: it hands the script on to makensis
// (Debian's package "nsis"), shows the compiler's warnings and errors and the outcome, and ends with its exit code.
//   mono makensisw.exe [OPTIONS] SCRIPT.nsi
using System;
using System.Diagnostics;
using System.Linq;

namespace Makensisw
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var info = new ProcessStartInfo("makensis", "-V2 " + string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false };
			using (var compiler = Process.Start(info))
			{
				compiler.WaitForExit();
				Console.WriteLine("makensisw: " + string.Join(" ", args) + (compiler.ExitCode == 0 ? " compiled" : " failed (" + compiler.ExitCode + ")"));
				return compiler.ExitCode;
			}
		}
	}
}
