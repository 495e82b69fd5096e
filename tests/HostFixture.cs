using System;
using System.IO;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.UI.Framework.Services;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PXTools.Tests
{
	/// <summary>Starts the host stand-in on a copy of a KB file and captures what the plug-ins print.</summary>
	public static class Host
	{
		public static KBModel Load(string kbFile)
		{
			PXToolsHost.Program.Start();
			var model = PXToolsHost.KBFile.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kbFile));
			UIServices.KB.CurrentModel = model;
			return model;
		}

		/// <summary>
		/// This swaps process-wide writers, which is why the assembly turns off parallel tests.
		/// Both are restored in finally, so a verb that throws, as in the licence tests, leaves
		/// later output alone.
		/// </summary>
		public static string Run(KBModel model, Action<KBModel, string[]> verb, params string[] args)
		{
			var output = new StringWriter();
			var old = Console.Out;
			CommonServices.Output.Writer = output;
			Console.SetOut(output);
			try { verb(model, args); }
			finally { Console.SetOut(old); CommonServices.Output.Writer = old; }
			return output.ToString();
		}
	}
}
