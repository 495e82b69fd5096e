/*
 * Declares the InstallerManager knowledge-base object type, made up of a
 * SyriViaInstallerManagerPart and a DocumentationPart. The constructor passes the class's Guid
 * attribute value to the base so that instances are tied to this type.
 */
using System;
using Artech.Architecture.Common.Objects;
using System.Runtime.InteropServices;
using Artech.Architecture.Common.Descriptors;
using Artech.Genexus.Common.Parts;

namespace SyriVia.Packages.PXTools.InstallerManager
{
	[KBObjectDescriptorAttribute("142d5c1b-1b4e-4027-bca1-c1badcd0fdb9", "InstallerManager", "InstallerManager", "SyriVia.Packages.PXTools.InstallerManager.Resources, Object")]
	[KBObjectComposition(true, typeof(SyriViaInstallerManagerPart), typeof(DocumentationPart))]
	[Guid("bf596c10-5c29-4e97-9995-209c692ab735")]
	class InstallerManager : KBObject
	{
		public InstallerManager(KBModel model)
			: base(model, typeof(InstallerManager).GUID)
		{
		}
	}
}
