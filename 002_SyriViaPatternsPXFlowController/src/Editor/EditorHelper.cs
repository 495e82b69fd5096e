/*
 * Supplies editor commands and new-element setup for the pattern's editors. GetCommands yields
 * commands lazily by element type: Variables gets import and sort, TemplatesGroup gets rename and
 * references, and Action gets two open commands; other types get none. InitializeElement passes
 * new TemplatesGroup elements to TemplateGroupNameManager.New and leaves all other types alone.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Artech.Common;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

using SyriVia.Patterns.PXFlowController;

using SyriVia.Patterns.PXTools.Forms;
using SyriVia.Patterns.PXTools.Editor;

namespace SyriVia.Patterns.PXFlowController.Editor
{
	internal	class EditorHelper : PatternEditorHelper
	{
		public override IEnumerable<IPatternEditorCommand> GetCommands(PatternInstanceElement onElement)
		{
			// The yield order follows these checks, and each command is built on the element it
			// was requested for.
			if (onElement.Type == "Variables")
				yield return new ImportVariables(onElement);
			
			if (onElement.Type == "Variables")
				yield return new SortVariables(onElement);
			
			if (onElement.Type == "TemplatesGroup")
				yield return new RenameTemplateGroup(onElement);
			
			if (onElement.Type == "TemplatesGroup")
				yield return new TemplateGroupReferences(onElement);
			
			if (onElement.Type == "Action")
				yield return new OpenActionObject(onElement);
			
			if (onElement.Type == "Action")
				yield return new OpenActionInstance(onElement);
		}
		
		public override void InitializeElement(PatternInstanceElement element)
		{
			switch (element.Type)
			{
				case "TemplatesGroup":
					TemplateGroupNameManager.New(element);
					break;
			}
		}
	}
}
