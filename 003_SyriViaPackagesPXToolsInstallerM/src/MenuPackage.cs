/*
 * Registers the installer manager extension with the host IDE framework. The package GUID is read
 * from the Guid attribute and also serves as the id of the KB object category it adds. The part's
 * own Guid attribute is what binds the editor to that part.
 */
using Artech.Architecture.UI.Framework.Packages;
using System;
using System.Runtime.InteropServices;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.Common.Descriptors;
using Artech.Common.Framework.Commands;
using SyriVia.Packages.PXTools.InstallerManager.Properties;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Packages.PXTools.InstallerManager
{
	[Guid("bf596c10-5c29-4e97-9995-209c692ab735")]
	public class MenuPackage : AbstractPackageUI
	{
		/// <summary>
		/// Read from the Guid attribute on this class, so it changes only when that attribute does.
		/// </summary>
		public static Guid guid = typeof(MenuPackage).GUID;

		public override string Name
		{
			get
			{
				return "PXToolsInstallerManager";
			}
		}

		public override void Initialize(Artech.Architecture.Common.Services.IGxServiceProvider services)
		{
			// The base class gets the service provider before any of the registrations below run.
			base.Initialize(services);

			// Initialize registers the category, the object type, its part, the part's editor and the command target.
			LoadCategories();
			LoadObjectTypes();
			LoadPartTypes();
			LoadEditors();
			LoadCommandTargets();
		}

		private void LoadCategories()
		{
			// The category id is the package GUID, and its icon comes from the Folder resource.
			var category = new KBObjectCategoryDescriptor(guid, "SyriViaInstallerManager", Resources.Folder);
			base.AddCategory(category.Id, category.Name, category.Icon);
		}

		private void LoadObjectTypes()
		{
			
			this.AddObjectType<InstallerManager>();
		}

		private void LoadPartTypes()
		{
			this.AddPart<SyriViaInstallerManagerPart>();

		}
		private void LoadEditors()
		{
			// The editor is keyed by the part GUID, which typeof(...).GUID reads from the part's
			// Guid attribute.
			this.AddEditor<MyEditor>(typeof(SyriViaInstallerManagerPart).GUID);
		}

		private void LoadCommandTargets()
		{
			base.AddCommandTarget(new CommandManager());
		}
	}
}
