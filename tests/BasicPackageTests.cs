using System.Linq;
using Artech.Genexus.Common.Objects;
using PXToolsHost;
using Xunit;

namespace PXTools.Tests
{
	public class BasicPackageTests
	{
		[Fact]
		public void HostListsThePackageAndItsCommands()
		{
			var model = Host.Load("Sample/KB.xml");
			var output = Host.Run(model, Program.Verbs["packages"]);
			Assert.Contains("PXToolsBasic", output);
			Assert.Contains("SaveWebStartUpObject", output);
			Assert.Contains("SaveSystemModules", output);
		}

		[Fact]
		public void SaveWebStartUpObjectRewritesTheStartUpEvents()
		{
			var model = Host.Load("Sample/KB.xml");
			Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveWebStartUpObject");
			var events = WebPanel.GetAll(model).Single(w => w.Name == "PXToolsWebStartUp").Events.Source;
			Assert.Contains("PPEXE_Link.Call(&Link)", events);
			Assert.Contains("Sub 'References'", events);
		}

		[Fact]
		public void SaveSystemObjectsRegeneratesTheProcedure()
		{
			var model = Host.Load("Sample/KB.xml");
			var output = Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemObjects");
			Assert.Contains("succeeded", output);
			Assert.Contains("Defined By SystemObjectDescription", Procedure.GetAll(model).Single(p => p.Name == "SaveSystemObjects").ProcedurePart.Source);
		}

		[Fact]
		public void SaveSystemModulesRegeneratesTheProcedure()
		{
			var model = Host.Load("Sample/KB.xml");
			Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemModules");
			Assert.Contains("Sub 'Add System Module'", Procedure.GetAll(model).Single(p => p.Name == "SaveSystemModules").ProcedurePart.Source);
		}

		[Fact]
		public void MissingTargetObjectPrintsTheCodesMessage()
		{
			var model = Host.Load("Sample/KB.xml");
			Procedure.GetAll(model).Single(p => p.Name == "SaveSystemModules").Delete();
			var output = Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemModules");
			Assert.Contains("Procedure 'SaveSystemModules' does not exist, you must import PXTools Basic APIs.", output);
		}
	}
}
