using System;
using System.IO;
using System.Linq;
using System.Threading;
using Artech.Architecture.Common.Objects;
using Microsoft.Win32;
using PXToolsHost;
using SyriVia.Packages.PXTools.InstallerManager;
using Xunit;

namespace PXTools.Tests
{
	/// <summary>
	/// The InstallerManager package's commands on a copy of the sample: its KB, the target environment a KB build leaves
	/// (CSharpModel/web) and the master installer files. The machine's registry names the master installer folder
	/// and NSIS, whose makensisw.exe stand-in is built beside the tests.
	/// </summary>
	public class InstallerManagerTests : IDisposable
	{
		/// <summary>
		/// A fresh folder per test instance. xUnit makes one instance per test, so every test
		/// starts from its own copy, which Dispose removes.
		/// </summary>
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), "InstallerManager" + Guid.NewGuid().ToString("N"));
		readonly KBModel m_Model;

		public InstallerManagerTests()
		{
			var sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample");
			Copy(Path.Combine(sample, "MasterInstaller"), Path.Combine(m_Folder, "MasterInstaller"));
			Copy(Path.Combine(sample, "CSharpModel", "web"), Path.Combine(m_Folder, "CSharpModel", "web"));
			File.Copy(Path.Combine(sample, "KB.xml"), Path.Combine(m_Folder, "KB.xml"));
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\SyriVia\PXTools\CSharp Web Installer", "", Path.Combine(m_Folder, "MasterInstaller"));
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\NSIS", "", AppDomain.CurrentDomain.BaseDirectory);
			m_Model = Host.Load(Path.Combine(m_Folder, "KB.xml"));
		}

		public void Dispose() => Directory.Delete(m_Folder, true);

		/// <summary>
		/// Copies a folder tree. File.Copy throws on an existing file, which cannot happen in the
		/// fresh folder.
		/// </summary>
		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		string Installer(string path) => Path.Combine(m_Folder, "CSharpModel", "Installer", path);

		string Command(string name) => Host.Run(m_Model, Program.RunCommand, "PXToolsInstallerManager", name);

		/// <summary>The setup NSIS compiles in the background from the edited script.</summary>
		static bool Compiled(string setup)
		{
			var exe = Path.Combine(setup, "KB.exe");
			// Polls every 200 ms for up to 600 rounds, about two minutes. It stops once KB.exe
			// exists with the same length as at the previous poll, so a file still being written
			// is waited for. Starting at -1 forces one more poll after the file first appears.
			long length = -1;
			for (int i = 0; i < 600 && (!File.Exists(exe) || new FileInfo(exe).Length != length); i++)
			{
				length = File.Exists(exe) ? new FileInfo(exe).Length : -1;
				Thread.Sleep(200);
			}
			return File.Exists(exe);
		}

		[Fact]
		public void SaveReorgCopiesTheReorganizationIntoTheNextReorgFolder()
		{
			Command("SaveReorg");
			// The second save becomes reorganization 2, so the counter reads 2 and the files land
			// in Reorg2.
			var output = Command("SaveReorg");
			Assert.Contains("Current reorganization saved.", output);
			Assert.Equal("2", File.ReadAllText(Installer("Reorgs/CurrentReorg.txt")).Trim());
			// Ordinal order puts upper-case names before lower-case ones, hence client.exe.config
			// after Reorganization.dll.
			Assert.Equal(new[] { "GxClasses.dll", "Reor.exe", "Reorganization.dll", "client.exe.config", "log4net.dll", "messages.eng.dll", "messages.spa.dll", "reorgpgm.gen" },
				Directory.GetFiles(Installer("Reorgs/Reorg2")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
			Assert.True(File.Exists(Installer("Setups/Source/SyriViaServerInstaller.nsi")));
		}

		[Fact]
		public void GenerateWithOutAnyReorgBuildsTheSetupOfEachTargetApplication()
		{
			var output = Command("GenerateWithOutAnyReorg");
			Assert.Contains("== Generating Target Application \"Backoffice\" succeeded", output);
			var setup = Installer("Setups/Backoffice/Setup1");
			Assert.True(File.Exists(Path.Combine(setup, "web/bin/acustomer.dll")));
			Assert.True(File.Exists(Path.Combine(setup, "web/Resources/english.txt")));
			// With no reorganization the setup has no Reorgs folder, and the script never runs
			// Reor.exe.
			Assert.False(Directory.Exists(Path.Combine(setup, "Reorgs")));
			var nsi = File.ReadAllText(Path.Combine(setup, "SyriViaServerInstaller.nsi"));
			Assert.Contains("OutFile \"KB.exe\"", nsi);
			Assert.Contains("LangString USERPASS_SUBTITLE2 ${LANG_ENGLISH} \"Logs\"", nsi);
			Assert.Contains("Connection-DataStore1", nsi);
			Assert.DoesNotContain("Reor.exe", nsi);
			Assert.True(Compiled(setup));
		}

		[Fact]
		public void EachTargetApplicationGetsTheFilesOfItsCategoryAndThoseOfNone()
		{
			var kb = Path.Combine(m_Folder, "KB.xml");
			// Replaces the sample KB with this test's data KB and loads it afresh.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/InstallerManager/KB.xml"), kb, true);
			Host.Run(Host.Load(kb), Program.RunCommand, "PXToolsInstallerManager", "GenerateWithOutAnyReorg");
			var backoffice = Installer("Setups/Backoffice/Setup1/web");
			Assert.False(File.Exists(Path.Combine(backoffice, "customer.js")));
			Assert.False(File.Exists(Path.Combine(backoffice, "bin/acustomer.dll")));
			Assert.True(File.Exists(Path.Combine(backoffice, "bin/ahomepanel.dll")));
			Assert.True(File.Exists(Path.Combine(backoffice, "gxgral.js")));
			Assert.True(File.Exists(Installer("Setups/Portal/Setup1/web/bin/acustomer.dll")));
			Assert.True(Compiled(Installer("Setups/Backoffice/Setup1")) && Compiled(Installer("Setups/Portal/Setup1")));
		}

		[Fact]
		public void GenerateInstallWithOnlyLastReorgPacksTheCurrentReorganization()
		{
			Command("GenerateInstallWithOnlyLastReorg");
			var setup = Installer("Setups/Backoffice/Setup1");
			Assert.True(File.Exists(Path.Combine(setup, "Reorgs/Reorg1/Reor.exe")));
			Assert.Contains(@"ExecWait '$INSTDIR\Reorganizations\Reorg1\Reor.exe'", File.ReadAllText(Path.Combine(setup, "SyriViaServerInstaller.nsi")));
			Assert.True(Compiled(setup));
		}

		[Fact]
		public void GenerateInstallWithPendingReorgsPacksTheSavedReorganizationsAndKeepsThem()
		{
			// Refused while nothing has been saved.
			Assert.Contains("error: There isnt any saved reorganization to commit.", Command("GenerateInstallWithPendingReorgs"));
			Command("SaveReorg");
			Command("SaveReorg");
			Command("GenerateInstallWithPendingReorgs");
			var setup = Installer("Setups/Backoffice/Setup2");
			Assert.True(File.Exists(Path.Combine(setup, "Reorgs/Reorg2/Reor.exe")));
			Assert.Contains(@"ExecWait '$INSTDIR\Reorganizations\Reorg2\Reor.exe'", File.ReadAllText(Path.Combine(setup, "SyriViaServerInstaller.nsi")));
			// Pending reorganizations stay saved, unlike with GenerateAndCommitInstall below.
			Assert.True(File.Exists(Installer("Reorgs/CurrentReorg.txt")));
			Assert.True(Compiled(setup));
		}

		[Fact]
		public void GenerateAndCommitInstallMovesTheSavedReorganizationsIntoTheSetup()
		{
			Command("SaveReorg");
			Command("GenerateAndCommitInstall");
			var setup = Installer("Setups/Backoffice/Setup1");
			Assert.True(File.Exists(Path.Combine(setup, "Reorgs/Reorg1/Reor.exe")));
			// Committing empties the Reorgs folder, so a second commit is refused.
			Assert.Empty(Directory.GetFileSystemEntries(Installer("Reorgs")));
			Assert.True(Compiled(setup));
			Assert.Contains("error: There isnt any saved reorganization to commit.", Command("GenerateAndCommitInstall"));
		}

		[Fact]
		public void OpenShowsTheRichTextPartInItsEditorAndTypingChangesThePart()
		{
			// The second argument is the text typed into the editor.
			var output = Host.Run(m_Model, Program.Open, "ReleaseNotes", "First setup.");
			Assert.Contains("opened InstallerManager ReleaseNotes: SyriViaInstallerManagerPart in MyEditor", output);
			Assert.Contains("selection Selected text: SelectionFont=", output);
			Assert.Contains("changed ReleaseNotes", output);
			var part = m_Model.Objects.GetByName("ReleaseNotes").Single().Parts.Get<SyriViaInstallerManagerPart>();
			Assert.Contains("First setup.", part.RtfText);
			Assert.StartsWith(@"{\rtf", part.RtfText);
			var kb = Path.Combine(m_Folder, "KB.xml");
			// Saving and reloading shows the RTF survives the KB file.
			KBFile.Save(m_Model, kb);
			Assert.Equal(part.RtfText, Host.Load(kb).Objects.GetByName("ReleaseNotes").Single().Parts.Get<SyriViaInstallerManagerPart>().RtfText);
		}
	}
}
