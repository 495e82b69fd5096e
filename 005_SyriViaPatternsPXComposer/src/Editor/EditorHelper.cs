/*
 * Customizes the pattern editor by offering extra context commands for each element type,
 * replacing the tree caption of action-like elements in composer instances, and initializing new
 * template groups. The PXTools library classes do the actual work.
 */
namespace SyriVia.Patterns.PXComposer.Editor
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Resources;

	using Artech.Common.Helpers;
	using Artech.Genexus.Common;
	using Artech.Genexus.Common.CustomTypes;
	using Artech.Genexus.Common.Parts;
	using Artech.Genexus.Common.Objects;
	using Artech.Architecture.Common.Objects;
	using Artech.Architecture.Common.Services;
	using Artech.Common.Diagnostics;
	using Packages = Artech.Packages.Patterns;
	using SyriVia.Patterns.PXTools.Forms;
	using SyriVia.Patterns.PXTools.Editor;
	using SyriVia.Patterns.PXTools.Helper;

	using Artech.Common.Properties;
	using Artech.Packages.Patterns.Objects;
	using Artech.Packages.Patterns.Custom;


	using SyriVia.Patterns.PXComposer;
	using SyriVia.Patterns.PXComposer.Helpers;

	internal class EditorHelper : Packages.Custom.PatternEditorHelper
	{
		/// <summary>
		/// Yields commands in a fixed order: import then sort for Variables, rename then references
		/// for TemplatesGroup, and open object then open instance for Action and ConditionalCall.
		/// Any other type yields none. Because this is an iterator, no command is created until the
		/// result is enumerated.
		/// </summary>
		public override IEnumerable<Packages.Custom.IPatternEditorCommand> GetCommands(Packages.Objects.PatternInstanceElement onElement)
		{
			if (onElement.Type == "Variables")
				yield return new SyriVia.Patterns.PXTools.Editor.ImportVariables(onElement);
			if (onElement.Type == "Variables")
				yield return new SyriVia.Patterns.PXTools.Editor.SortVariables(onElement);
			if (onElement.Type == "TemplatesGroup")
				yield return new SyriVia.Patterns.PXTools.Editor.RenameTemplateGroup(onElement);
			if (onElement.Type == "TemplatesGroup")
				yield return new SyriVia.Patterns.PXTools.Editor.TemplateGroupReferences(onElement);
			if (onElement.Type == "Action" || onElement.Type == "ConditionalCall")
				yield return new SyriVia.Patterns.PXTools.Editor.OpenActionObject(onElement);
			if (onElement.Type == "Action" || onElement.Type == "ConditionalCall")
				yield return new SyriVia.Patterns.PXTools.Editor.OpenActionInstance(onElement);
		}
		public override bool CustomShowElement(PatternInstanceElement element, ref string caption, ref Icon icon)
		{
			// The caption is replaced only for Action, ConditionalCall and ConfirmResponse
			// elements of the composer instance specification; the base method still runs with the
			// possibly changed caption, and its result is returned.
			if (element.Specification.Specification == PXComposerPattern.Definition.InstanceSpecification)
				if (element.Type == "Action" || element.Type == "ConditionalCall" || element.Type == "ConfirmResponse")
				{
					caption = SyriVia.Patterns.PXTools.Editor.EditorHelper.ActionCaption(element);
				}				
			return base.CustomShowElement (element, ref caption, ref icon);
		}
		public override void InitializeElement(PatternInstanceElement element)
		{
			// Only TemplatesGroup elements get extra setup, through TemplateGroupNameManager.New;
			// elements of other types are left untouched.
			switch (element.Type)
			{
				case "TemplatesGroup":
					TemplateGroupNameManager.New(element);
					break;
			}
		}
	}
}
