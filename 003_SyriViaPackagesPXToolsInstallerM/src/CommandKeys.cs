/*
 * Defines five menu command keys, each built once from MenuPackage.guid and its own name string,
 * and exposes them through read-only static properties so that CommandManager can bind a handler
 * to each one.
 */
using Artech.Common.Framework.Commands;

namespace SyriVia.Packages.PXTools.InstallerManager
{
	public class CommandKeys
	{
		/// <summary>
		/// Each key is created by a static initializer, so every read of a property returns the
		/// same instance.
		/// </summary>
		private static CommandKey saveReorg = new CommandKey(MenuPackage.guid, "SaveReorg");
		private static CommandKey generateInstallWithOnlyLastReorg = new CommandKey(MenuPackage.guid, "GenerateInstallWithOnlyLastReorg");
		private static CommandKey generateInstallWithPendingReorgs = new CommandKey(MenuPackage.guid, "GenerateInstallWithPendingReorgs");
		private static CommandKey generateAndCommitInstall = new CommandKey(MenuPackage.guid, "GenerateAndCommitInstall");
		private static CommandKey generateWithOutAnyReorg = new CommandKey(MenuPackage.guid, "GenerateWithOutAnyReorg");


		public static CommandKey SaveReorg
		{
			get { return saveReorg; }
		}

		public static CommandKey GenerateInstallWithOnlyLastReorg
		{
			get { return generateInstallWithOnlyLastReorg; }
		}

		public static CommandKey GenerateInstallWithPendingReorgs
		{
			get { return generateInstallWithPendingReorgs; }
		}

		public static CommandKey GenerateAndCommitInstall
		{
			get { return generateAndCommitInstall; }
		}

		public static CommandKey GenerateWithOutAnyReorg
		{
			get { return generateWithOutAnyReorg; }
		}
	}
}
