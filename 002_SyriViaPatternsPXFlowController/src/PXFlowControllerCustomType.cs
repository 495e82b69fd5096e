/*
 * Names of the pattern's custom types, as plain string constants: template group, master page,
 * theme, subroutine and SDT. Nothing here registers or checks them.
 */
using Artech.Common;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Custom;

using SyriVia.Patterns.PXFlowController;
using SyriVia.Patterns.PXFlowController.Editor;
using SyriVia.Patterns.PXFlowController.Custom;
using SyriVia.Patterns.PXFlowController.CustomType;

namespace SyriVia.Patterns.PXFlowController
{
	public static class PXFlowControllerCustomType
	{
		/// <summary>
		/// TemplateGroup is singular here, while the settings element is named TemplatesGroup.
		/// </summary>
		public const string TemplateGroup = "TemplateGroup";
		public const string MasterPage = "MasterPage";
		public const string Theme = "Theme";
		public const string Subroutine = "Subroutine";
		public const string SDT = "SDT";
	}
}
