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
		public void SaveWebStartUpObjectReferencesTheMainPanelsPatternInstancesGenerated()
		{
			var model = Host.Load("Sample/KB.xml");
			Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveWebStartUpObject");
			var events = WebPanel.GetAll(model).Single(w => w.Name == "PXToolsWebStartUp").Events.Source;
			// Carriage returns are dropped so the check holds whichever line ending the generator
			// writes.
			Assert.Contains("Sub 'References'\n\tSelectionCustomer.Link()\nEndSub", events.Replace("\r", ""));
		}

		[Fact]
		public void SaveSystemObjectsRecordsTheGeneratedPanelsAndTransactionsWithTheirFolder()
		{
			var model = Host.Load("Sample/KB.xml");
			Transaction.GetAll(model).Single(t => t.Name == "Customer").Description = "The \"best\" customers";
			Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemObjects");
			var source = Procedure.GetAll(model).Single(p => p.Name == "SaveSystemObjects").ProcedurePart.Source;
			// Each object is one block of four aligned assignments joined by CRLF: name,
			// description, folder and object type.
			Assert.Contains("&SystemObjectName           = \"HomePanel\"\r\n&SystemObjectDescription    = \"Home\"\r\n&SystemModuleName           = \"Sales\"\r\n&SystemObjectType           = ObjectType.WebPanel", source);
			// A quote in a description is written as the character literal '"' joined with +, so
			// The "best" customers becomes "The " + '"' + "best" + '"' + " customers".
			Assert.Contains("&SystemObjectName           = \"Customer\"\r\n&SystemObjectDescription    = \"The \" + '\"' + \"best\" + '\"' + \" customers\"\r\n&SystemModuleName           = \"Sales\"\r\n&SystemObjectType           = ObjectType.Transaction", source);
			// These two objects of the sample must not be recorded.
			Assert.DoesNotContain("AppMasterPage", source);
			Assert.DoesNotContain("HPEXE_Home", source);
		}

		[Fact]
		public void SaveSystemModulesRecordsEachFolderOnce()
		{
			var model = Host.Load("Sample/KB.xml");
			Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemModules");
			var source = Procedure.GetAll(model).Single(p => p.Name == "SaveSystemModules").ProcedurePart.Source;
			// Splitting on the Sales line and skipping the piece before its first match leaves one
			// piece per occurrence, so Single means the folder is written exactly once.
			Assert.Single(source.Split(new[] { "&SystemModuleName        = \"Sales\"\r\n" }, System.StringSplitOptions.None).Skip(1));
			Assert.Contains("&SystemModuleName        = \"Root Folder\"\r\n", source);
		}

		[Fact]
		public void MissingTargetObjectPrintsTheCodesMessage()
		{
			var model = Host.Load("Sample/KB.xml");
			// With the target procedure gone the command prints its message instead of failing.
			Procedure.GetAll(model).Single(p => p.Name == "SaveSystemModules").Delete();
			var output = Host.Run(model, Program.RunCommand, "PXToolsBasic", "SaveSystemModules");
			Assert.Contains("Procedure 'SaveSystemModules' does not exist, you must import PXTools Basic APIs.", output);
		}
	}
}
