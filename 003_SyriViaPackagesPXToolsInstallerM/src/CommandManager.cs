/*
 * Binds the five command keys to handlers when the object is constructed. The save handler copies
 * the reorganization files from the target model's web/bin folder into a new directory under
 * Installer/Reorgs. The four generate handlers differ only in the mode they pass to
 * GenerateInstall. GenerateInstall first makes sure the folder structure exists and raises the
 * setup version once. Then, for each subcategory of the "PXTools Installer Manager" category, it
 * picks a reorganization path according to the mode, copies the web files, writes the NSIS source
 * and runs NSIS.
 */
using System;
using System.Collections;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Packages.PXTools.InstallerManager
{
	class CommandManager : CommandDelegator
	{
		/// <summary>
		/// Each mode decides only how reorgPath is chosen inside the loop in GenerateInstall.
		/// </summary>
		enum GenerateInstallParameters
		{
			WithoutReorg,
			WithLastReorg,
			WithPendingReorgs,
			WithPendingReorgsCommited
		}

		public CommandManager() : base()
		{
			AddCommand(CommandKeys.SaveReorg, ExecSaveReorg);
			AddCommand(CommandKeys.GenerateInstallWithOnlyLastReorg, ExecGenerateInstallWithOnlyLastReorg);
			AddCommand(CommandKeys.GenerateInstallWithPendingReorgs, ExecGenerateInstallWithPendingReorgs);
			AddCommand(CommandKeys.GenerateAndCommitInstall, ExecGenerateAndCommitInstall);
			AddCommand(CommandKeys.GenerateWithOutAnyReorg, ExecGenerateWithOutAnyReorg);
		}

		/// <summary>
		/// Every Installer and web/bin path in this class is built under this target model path,
		/// using forward slashes.
		/// </summary>
		private string ModelRootPath()
		{
			GxModel gxTargetModel = new GxModel(UIServices.KB.WorkingEnvironment.TargetModel);
			return (gxTargetModel.TargetFullPath);
		}

		#region Commands exectuion

		public bool /*command*/ ExecSaveReorg(CommandData commandData)
		{
			KBModel currentModel = UIServices.KB.CurrentModel;
			GxEnvironment designGxEnvironment = new GxEnvironment(UIServices.KB.WorkingEnvironment.DesignModel);
			GxModel designGxModel = new GxModel(designGxEnvironment.Model);
			GxModel gxTargetModel = new GxModel(UIServices.KB.WorkingEnvironment.TargetModel);

			string modelPath = ModelRootPath();

			// The structure is created only when FirstTime reports that it is missing, and this
			// happens before anything is written under Installer.
			if (PxToolsFileManipulation.FirstTime(modelPath))
			{
				PxToolsFileManipulation.CreateStructure(modelPath);
			}
			string destReorgDir;
			// CreateReorgDir returns the new directory, and the files from web/bin are copied into
			// that directory.
			destReorgDir = PxToolsFileManipulation.CreateReorgDir(modelPath + "/Installer/Reorgs");
			PxToolsFileManipulation.CopyReorgFiles(modelPath + "/web/bin", destReorgDir);
			OutputWindow.WriteLine("Current reorganization saved.");
				
			
			return (true);
		}

		public bool /*command*/ ExecGenerateWithOutAnyReorg(CommandData commandData)
		{
			GenerateInstall(GenerateInstallParameters.WithoutReorg);
			return (true);
		}

		public bool /*command*/ ExecGenerateInstallWithOnlyLastReorg(CommandData commandData)
		{
			GenerateInstall(GenerateInstallParameters.WithLastReorg);
			return (true);
		}

		public bool /*command*/ ExecGenerateInstallWithPendingReorgs(CommandData commandData)
		{
			GenerateInstall(GenerateInstallParameters.WithPendingReorgs);
			return (true);
		}

		public bool /*command*/ ExecGenerateAndCommitInstall(CommandData commandData)
		{
			GenerateInstall(GenerateInstallParameters.WithPendingReorgsCommited);
			return (true);
		}

		/// <summary>
		/// Runs in a fixed order: check the structure, collect the targets, raise the version once,
		/// and then build one setup per target.
		/// </summary>
		private void GenerateInstall(GenerateInstallParameters parameters)
		{
			OutputWindow.Clear();
			OutputWindow.StartSection("Generating Setup");
			KBModel currentModel = UIServices.KB.CurrentModel;
			GxModel gxTargetModel = new GxModel(UIServices.KB.WorkingEnvironment.TargetModel);
			// Every switch case either overwrites this value on each pass or leaves the method.
			string reorgPath = "";
			string path = ModelRootPath();

			if (PxToolsFileManipulation.FirstTime(path))
			{
				PxToolsFileManipulation.CreateStructure(path);
			}

			ArrayList targetKBCategoryNames = new ArrayList();

			var installerKBCategoryParent =
				KBCategory.Get(currentModel, "PXTools Installer Manager");


			// If the category is missing or has no subcategories, the list stays empty at this
			// point.
			if (installerKBCategoryParent != null)
			{
				foreach (var installerKBCategory in installerKBCategoryParent.SubCategories)
				{
					targetKBCategoryNames.Add(installerKBCategory.Name);
				}
			}

			// Ensures at least one pass runs. With subcategories A and B there are two passes,
			// each in its own output section. With none there is a single pass with the name "",
			// and no inner section is opened for it.
			if (targetKBCategoryNames.Count == 0) targetKBCategoryNames.Add("");

			OutputWindow.WriteLine("Generating Setup Version...");
			// The version is raised once, before the loop, so every target built in the same run
			// shares it.
			PxToolsFileManipulation.IncreaseSetupVersion(path);
			OutputWindow.WriteLine("Generating Files...");
			foreach (string targetKBCategory in targetKBCategoryNames)
			{
				string sectionName = "Generating Target Application \"" + targetKBCategory + "\"";
				if (targetKBCategory != string.Empty)
				{
					OutputWindow.StartSection(sectionName);
				}
				switch (parameters)
				{
					case GenerateInstallParameters.WithoutReorg:
						reorgPath = PxToolsFileManipulation.TargetPath(path, targetKBCategory);
						break;

					case GenerateInstallParameters.WithLastReorg:
						reorgPath = PxToolsFileManipulation.LastReorg(path, targetKBCategory);
						break;

					case GenerateInstallParameters.WithPendingReorgs:
						// The check depends only on path and not on the target, so it fails either
						// on the first pass or never. The return ends the whole run, which skips
						// every target and both EndSection calls.
						if (!PxToolsFileManipulation.AnySavedReorg(path))
						{
							OutputWindow.ErrorLine("There isnt any saved reorganization to commit.");
							return;
						}
						// The final argument is the only difference between this mode and
						// WithPendingReorgsCommited, which passes true.
						reorgPath = PxToolsFileManipulation.CommitReorg(path, targetKBCategory, false);
						break;

					case GenerateInstallParameters.WithPendingReorgsCommited:
						if (!PxToolsFileManipulation.AnySavedReorg(path))
						{
							OutputWindow.ErrorLine("There isnt any saved reorganization to commit.");
							return;
						}
						reorgPath = PxToolsFileManipulation.CommitReorg(path, targetKBCategory, true);
						break;
				}
				// These three steps run the same way in every mode and use the reorgPath chosen
				// above.
				PxToolsFileManipulation.CopyWebFiles(path, reorgPath, targetKBCategory, currentModel);
				PxToolsFileManipulation.MakeNsisSource(path + "/Installer/Setups/Source", reorgPath, UIServices.KB.WorkingEnvironment.Name, gxTargetModel);
				PxToolsFileManipulation.DoNsis(path + "/Installer/Setups/Source", reorgPath);

				// Closes only a section that was opened for a non-empty target name.
				if (targetKBCategory != string.Empty)
				{
					OutputWindow.EndSection(sectionName, true);
				}
			}
			OutputWindow.EndSection("Generating Setup", true);
		}
		#endregion
	}
}
