/*
 * Context command that offers "Open Object..." on a pattern element and opens, in its current
 * version, the KB object that Helper.Global.GetActionObject resolves for that element.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Common.Helpers;
using Artech.Genexus.Common;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Framework.Commands;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.BL.Framework.Services;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXTools.Editor
{
public class OpenActionObject : PatternEditorCommand
{
	public OpenActionObject (PatternInstanceElement onElement) : base (onElement)
	{
	}

	public override string Text { get { return "Open Object..."; } }

	public override void Query (CommandData cmdData, CommandStatus status)
	{
		// The state stays Unsupported unless the element resolves to an object, in which case it
		// becomes Enabled.
		status.State = CommandState.Unsupported;
		KBObject obj = Helper.Global.GetActionObject(base.BaseElement);
		if (obj != null)
		{
			status.State = CommandState.Enabled;
		}
	}

	public override void Exec(CommandData cmdData)
	{
		// The object is resolved again rather than kept from Query, so Exec does nothing if it no
		// longer resolves.
		KBObject obj = Helper.Global.GetActionObject(base.BaseElement);

		if (obj != null)
		{
			Artech.Architecture.UI.Framework.Services.UIServices.Objects.Open (obj, OpenDocumentOptions.CurrentVersion);
		}
	}
}
}
